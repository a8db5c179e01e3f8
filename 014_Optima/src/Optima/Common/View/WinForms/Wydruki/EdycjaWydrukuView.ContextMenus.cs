/*
 * Lets the user insert references, expressions and parameter markers into the printout editor's
 * text areas through context menus and modal helper dialogs, and validates and saves the printout.
 * Each menu handler takes its target text area from the clicked item's Tag and passes that text
 * area's text and selection to a dialog shown with Context.ViewManager.ShowModal. A Saved handler,
 * chosen by which text area was the source, writes the dialog's output text and caret position
 * back. OnSave checks the name, the definition and the output file name pattern before calling the
 * presenter, and turns two known message errors into a beep and a message. The type and archive
 * radio selections update the printout object and set which related controls are enabled, visible
 * or read-only, and BuildDynamicParametersTable lists the printout's dynamic parameters in a
 * read-only grid.
 */
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Media = System.Media;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
    {

        #region Kreatory wyrażeń
        /// <summary>
        /// Opens the dynamic parameter reference dialog for definitionTextArea and gives it the
        /// whole definition text. ZaznaczonyTekst receives the current selection, and the selection
        /// the dialog reports in PoczatekZaznaczenia and DlugoscZaznaczenia is copied back to the
        /// text area before the modal is shown. The user therefore sees the range the dialog works
        /// on while it is open.
        /// </summary>
        private void OpenDynamicParameterReferenceDialog(object sender, EventArgs e)
        {
            var view = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, dynamicVariables, this.definitionTextArea.Text);
            view.ZaznaczonyTekst(this.definitionTextArea.Text, this.definitionTextArea.SelectionStart, this.definitionTextArea.SelectionLength);
            this.definitionTextArea.SelectionStart = view.PoczatekZaznaczenia;
            this.definitionTextArea.SelectionLength = view.DlugoscZaznaczenia;
            // The handler is wrapped in SavedFilter.OnSavedAndClosed rather than attached
            // directly, as it is for every dialog here except the wizard in
            // OpenDynamicParameterWizard.
            view.Saved += SavedFilter.OnSavedAndClosed(this.OnDynamicParameterReferenceSaved);
            Context.ViewManager.ShowModal(this, view);
        }

        private void OnDynamicParameterReferenceSaved(object sender, EventArgs e)
        {
            // The sender is the dialog itself, and its output replaces the whole definition text,
            // not only the selected range.
            ApplyInsertedTextToTextArea(this.definitionTextArea, (DodanieOdwolaniaDoParametruDynamicznegoView)sender);
        }
        #endregion

        #region OnInsertEOL
        /// <summary>
        /// The target control is carried in the clicked MenuItem's Tag, so one handler can serve
        /// any text area whose menu item sets that tag.
        /// </summary>
        private void InsertDisplayTextItemClick(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            // Inserts a @PAR ... PAR@ marker wrapping an @ABC call, with the localized placeholder
            // text quoted as its argument, and replaces any current selection.
            InsertTextAtSelection(oTEdit, @"@PAR ?@ABC('" + Analizy_Resources.EdycjaAnalizyView_Tekst_do_wyswietlenia + @"')@? PAR@");
        }

        private void InsertFileOpenItemClick(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            // Builds a marker for a file-open parameter. The embedded filter uses the usual
            // WinForms form of label and pattern pairs joined with '|', here text files and all
            // files with localized labels.
            InsertTextAtSelection(oTEdit, @"@PAR ?@Fs255(File, Open, '" + Properties.Resources.Pliki_tekstowe + @" (*.txt)|*.txt|" + Properties.Resources.Wszystkie_pliki + @" (*.*)|*.*', *.txt)|Plik|&Plik:c:\autoexec.bat@? PAR@");
        }

        private void InsertEndOfLineItemClick(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            // Inserts the end-of-line marker. BuildDynamicParametersTable leaves out Text
            // parameters whose format is @EOL or @ABC.
            InsertTextAtSelection(oTEdit, @"@PAR ?@EOL PAR@");
        }
        #endregion

        #region Kreatory parametrów dynamicznych
        /// <summary>
        /// Opens the dynamic parameter wizard for textAreaThree. The text and selection are stored
        /// in fields before the modal opens, because OnDynamicParameterWizardSaved rebuilds the
        /// text from that stored copy and not from what the control holds afterwards.
        /// </summary>
        private void OpenDynamicParameterWizard(object sender, EventArgs e)
        {
            var view = new WizardParametrDynamicznyView(
                Context,
                dynamicVariables,
                selectedItems);
            searchText = textAreaThree.Text;
            // lastIndex holds the selection length and pendingIndex the selection start.
            // OnDynamicParameterWizardSaved reads them back in that pairing.
            lastIndex = textAreaThree.SelectionLength;
            pendingIndex = textAreaThree.SelectionStart;
            view.Init(textAreaThree.Text, textAreaThree.SelectionStart);
            // This handler is attached without SavedFilter.OnSavedAndClosed, unlike the other
            // dialogs in this form.
            view.Saved += OnDynamicParameterWizardSaved;
            Context.ViewManager.ShowModal(this, view);
        }

        /// <summary>
        /// Restores the stored text and selection, then splices the wizard's ParametrDyn into the
        /// stored text. When start equals end nothing is removed: 'abcd' with start 2 and 'X' gives
        /// 'abXcd'. Otherwise the characters from startPos through endPos inclusive are replaced:
        /// start 1 and end 2 on 'abcd' give 'a' + 'X' + 'd' = 'aXd'.
        /// </summary>
        void OnDynamicParameterWizardSaved(object sender, EventArgs e)
        {
            textAreaThree.Text = searchText;
            textAreaThree.SelectionStart = pendingIndex;
            textAreaThree.SelectionLength = lastIndex;
            string newStr = (sender as WizardParametrDynamicznyView).ParametrDyn;
            int startPos = (sender as WizardParametrDynamicznyView).PoczatekZaznaczenia;
            int endPos = (sender as WizardParametrDynamicznyView).KoniecZaznaczenia;
            if (startPos == endPos)
            {
                textAreaThree.Text = searchText.Substring(0, startPos)
                    + newStr + searchText.Substring(startPos);
            }
            else
                textAreaThree.Text = searchText.Substring(0, startPos)
                    + newStr + searchText.Substring(endPos + 1);
            // The caret target is recorded in fields instead of being set on the control here. For
            // example, start 2 plus a 5-character parameter gives selectionStart 7.
            restoreSelection = true;
            textAreaThree.SelectionLength = 0;
            selectionStart = (startPos + newStr.Length);
        }

        /// <summary>
        /// Shared write-back for dialogs that implement IWstawEdytujTekst. TekstWyjsciowy replaces
        /// the entire text, so the dialog's output must be the full edited text and not a fragment.
        /// The selection length is cleared first, so after Text and SelectionStart are set the
        /// result is a plain caret at PozycjaKursora, and ScrollToCaret brings that caret into
        /// view.
        /// </summary>
        private void ApplyInsertedTextToTextArea(OpTextArea textEdit, IWstawEdytujTekst view)
        {
            textEdit.SelectionLength = 0;
            textEdit.Text = view.TekstWyjsciowy;
            textEdit.SelectionStart = view.PozycjaKursora;
            textEdit.ScrollToCaret();
        }

        /// <summary>
        /// Variant for a single-line OpTextBox. The parameterless Select activates the control,
        /// then Select(position, 0) places a bare caret at the dialog's cursor position.
        /// </summary>
        private void ApplyInsertedTextToTextBox(OpTextBox textEdit, IWstawEdytujTekst view)
        {
            textEdit.Text = view.TekstWyjsciowy;
            textEdit.Select();
            textEdit.Select(view.PozycjaKursora, 0);
        }

        /// <summary>
        /// Same steps as ApplyInsertedTextToTextArea, applied to an OpTextBox instead of an
        /// OpTextArea.
        /// </summary>
        private void ReplaceTextBoxContent(OpTextBox textEdit, IWstawEdytujTekst view)
        {
            textEdit.SelectionLength = 0;
            textEdit.Text = view.TekstWyjsciowy;
            textEdit.SelectionStart = view.PozycjaKursora;
            textEdit.ScrollToCaret();
        }

        /// <summary>
        /// Removes the selected range, inserts tekst at the old selection start and leaves the
        /// caret right after it. For example, 'hello world' with start 6, length 5 and tekst 'X'
        /// becomes 'hello ', then 'hello X', with the caret at 7. Text is assigned twice, so the
        /// control sees two changes.
        /// </summary>
        private void InsertTextAtSelection(OpTextArea textEdit, string tekst)
        {
            int start = textEdit.SelectionStart;
            int length = textEdit.SelectionLength;
            textEdit.Text = textEdit.Text.Substring(0, start) + textEdit.Text.Substring(start + length);
            textEdit.Text = textEdit.Text.Insert(start, tekst);
            textEdit.SelectionStart = start + tekst.Length;
            textEdit.SelectionLength = 0;
            textEdit.ScrollToCaret();
        }

        #region Context menu
        /// <summary>
        /// Gives textAreaFour a new context menu with three items: condition variable, expression
        /// builder and system function. Each item's Tag is textAreaFour. The shared handlers use
        /// that tag to find their target, and OpenFunctionReferenceDialog and
        /// OpenExpressionBuilderDialog also use it to choose their Saved handler.
        /// </summary>
        private void CreateExpressionContextMenu()
        {
            System.Windows.Forms.ContextMenu mnuList = new System.Windows.Forms.ContextMenu();
            textAreaFour.ContextMenu = mnuList;
            System.Windows.Forms.MenuItem mnuListItem1 = new System.Windows.Forms.MenuItem(ParametryDynamiczne_Resources.Wstaw_zmienną_warunku);
            mnuListItem1.Click += new EventHandler(OpenDynamicVariableReferenceDialog);
            mnuListItem1.Tag = textAreaFour;
            textAreaFour.ContextMenu.MenuItems.Add(mnuListItem1);
            System.Windows.Forms.MenuItem wstawedytuj_wyrażenie = new System.Windows.Forms.MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            wstawedytuj_wyrażenie.Click += new EventHandler(OpenExpressionBuilderDialog);
            wstawedytuj_wyrażenie.Tag = textAreaFour;
            textAreaFour.ContextMenu.MenuItems.Add(wstawedytuj_wyrażenie);
            System.Windows.Forms.MenuItem wstawedytuj_funkcję = new System.Windows.Forms.MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            wstawedytuj_funkcję.Click += new EventHandler(OpenFunctionReferenceDialog);
            wstawedytuj_funkcję.Tag = textAreaFour;
            textAreaFour.ContextMenu.MenuItems.Add(wstawedytuj_funkcję);
        }

        /// <summary>
        /// Disables every item of textAreaFour's menu when textAreaFour is disabled or
        /// uxWzorzecNazwyPlikuWynikowego is read-only. When both are editable nothing changes, and
        /// no item is re-enabled here. ContextMenu is read without a null check, so
        /// CreateExpressionContextMenu has to have run first.
        /// </summary>
        private void DisableMenuItemsIfReadOnly()
        {
            if (textAreaFour.Enabled == true && uxWzorzecNazwyPlikuWynikowego.ReadOnly == false) { }
            else
            {
                foreach (System.Windows.Forms.MenuItem mi in textAreaFour.ContextMenu.MenuItems)
                {
                    {
                        mi.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the condition variable dialog for the tagged text area, copying the dialog's
        /// selection back as the other openers do. The result goes through
        /// OnExpressionVariableReferenceSaved into textAreaFour, which is the control tagged on
        /// this item by CreateExpressionContextMenu.
        /// </summary>
        private void OpenDynamicVariableReferenceDialog(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            DodanieOdwolaniaDoZmiennejDynamicznejView view = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, dynamicVariables, false);
            view.ZaznaczonyTekst(oTEdit.Text, oTEdit.SelectionStart, oTEdit.SelectionLength);
            oTEdit.SelectionStart = view.PoczatekZaznaczenia;
            oTEdit.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(this.OnExpressionVariableReferenceSaved);
            Context.ViewManager.ShowModal(this, view);
        }

        private void OnExpressionVariableReferenceSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.textAreaFour, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }

        /// <summary>
        /// Writes a variable reference dialog's output into definitionTextArea, using the same
        /// write-back as the other handlers.
        /// </summary>
        private void OnDefinitionVariableReferenceSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.definitionTextArea, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }

        /// <summary>
        /// Opens the function or procedure reference dialog. The Saved handler is chosen by
        /// comparing the tagged control with textAreaFour: textAreaFour gets the result itself, and
        /// any other tagged text area sends the result to definitionTextArea.
        /// </summary>
        private void OpenFunctionReferenceDialog(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            var view = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, dynamicVariables, selectedItems, false);
            view.ZaznaczonyTekst(oTEdit.Text, oTEdit.SelectionStart, oTEdit.SelectionLength);
            oTEdit.SelectionStart = view.PoczatekZaznaczenia;
            oTEdit.SelectionLength = view.DlugoscZaznaczenia;
            if (oTEdit == textAreaFour)
                view.Saved += SavedFilter.OnSavedAndClosed(this.OnExpressionFunctionReferenceSaved);
            else
                view.Saved += SavedFilter.OnSavedAndClosed(this.OnDefinitionFunctionReferenceSaved);
            Context.ViewManager.ShowModal(this, view);
        }

        private void OnDefinitionFunctionReferenceSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.definitionTextArea, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }

        private void OnExpressionFunctionReferenceSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.textAreaFour, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }

        /// <summary>
        /// Opens the expression builder. It routes results the same way as
        /// OpenFunctionReferenceDialog: textAreaFour gets OnExpressionBuilderSaved, and any other
        /// text area gets OnDefinitionExpressionSaved. The handler is attached and the dialog's
        /// selection copied back, both before ShowModal.
        /// </summary>
        private void OpenExpressionBuilderDialog(object sender, EventArgs e)
        {
            OpTextArea oTEdit = (sender as MenuItem).Tag as OpTextArea;
            var view = new KreatorWyrazenView(Context, dynamicVariables, selectedItems, false, oTEdit.Text);
            view.ZaznaczonyTekst(oTEdit.Text, oTEdit.SelectionStart, oTEdit.SelectionLength);
            if (oTEdit == textAreaFour)
                view.Saved += SavedFilter.OnSavedAndClosed(this.OnExpressionBuilderSaved);
            else
                view.Saved += SavedFilter.OnSavedAndClosed(this.OnDefinitionExpressionSaved);
            oTEdit.SelectionStart = view.PoczatekZaznaczenia;
            oTEdit.SelectionLength = view.DlugoscZaznaczenia;
            Context.ViewManager.ShowModal(this, view);
        }

        private void OnDefinitionExpressionSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.definitionTextArea, (KreatorWyrazenView)sender);
        }

        private void OnExpressionBuilderSaved(object sender, EventArgs e)
        {
            ApplyInsertedTextToTextArea(this.textAreaFour, (KreatorWyrazenView)sender);
        }
        #endregion
        #endregion

        /// <summary>
        /// Hands persistence to the presenter. OnSave calls this only after its checks pass, and it
        /// catches the message exceptions that may come out of it.
        /// </summary>
        private void SavePrintout()
        {
            presenter.ZapiszWydruk();
        }

        /// <summary>
        /// Checks the printout object, not the controls, and returns false to keep the form open on
        /// any failure. Focus goes to the first problem in this order: name, output file name
        /// pattern, then definition. Name and pattern problems switch to tab 0, a definition
        /// problem to tab 1.
        /// </summary>
        protected override bool OnSave(bool requestClose)
        {
            bool blad_nazwa = false, blad_definicja = false, blad_nazwapilku = false;

            if (printout.Nazwa.Length < 1)
            {
                blad_nazwa = true;
            }
            if (printout.Definicja.Length < 1)
            {
                blad_definicja = true;
            }
            // Uses the logic-layer check. ValidateOutputFileNamePattern runs the WinForms helper
            // on the control during its Validating event.
            if (!WydrukiNarzedziaLogic.WalidujWzorzecNazwyPlikuWynikowegoWydruku(printout.WzorzecNazwyPlikuWynikowego))
                blad_nazwapilku = true;

            // An empty name or an invalid file name pattern always blocks saving. An empty
            // definition blocks it only for types other than Deklaracje, whose
            // content tab is hidden in OnPrintoutTypeChanged.
            if (((blad_nazwa || (blad_definicja && printout.Typ != TypWydruku.Deklaracje)) || blad_nazwapilku))
            {
                // An audible cue comes before focus moves to the failing field.
                Media.SystemSounds.Beep.Play();

                if (blad_nazwa)
                {
                    uxTabControl.SelectedTabPageIndex = 0;
                    nameTextBox.Focus();
                }
                else if (blad_nazwapilku)
                {
                    uxTabControl.SelectedTabPageIndex = 0;
                    uxWzorzecNazwyPlikuWynikowego.Focus();
                }
                else if (blad_definicja && printout.Typ != TypWydruku.Deklaracje)
                {
                    uxTabControl.SelectedTabPageIndex = 1;
                    definitionTextArea.Focus();

                }
                return false;
            }
            else
            {
                // Only two message ids become a beep, a message and a false return. Any other
                // OptimaMessageException is rethrown, other exception types are not caught, and in
                // both cases base.OnSave is not reached.
                try
                {
                    SavePrintout();
                }
                catch (OptimaMessageException ex)
                {
                    if ((UInt32)ex.MessageId == (UInt32)OptimaMessageId.BlednySlownikPodstawienDlaStringow)
                    {
                        Media.SystemSounds.Beep.Play();
                        ViewManager.ShowMessage(OptimaMessageId.BlednySlownikPodstawienDlaStringow);
                        return false;
                    }
                    else if ((UInt32)ex.MessageId == (UInt32)OptimaMessageId.BasicXmlToExcelXslTransformationError)
                    {
                        Media.SystemSounds.Beep.Play();
                        ViewManager.ShowMessage(OptimaMessageId.BasicXmlToExcelXslTransformationError);
                        return false;
                    }
                    else
                        throw;
                }

                // Reached only when SavePrintout returned without throwing.
                return base.OnSave(requestClose);
            }
        }

        /// <summary>
        /// Re-enables every item of the given text area's menu. The one exception is the item keyed
        /// znajdzNastepny in definitionTextArea's menu, which stays disabled while
        /// nazwaSzukanegoObiektu is empty. A text area without a menu is left as it is.
        /// </summary>
        private void EnableContextMenuItems(OpTextArea oxTextEdit)
        {
            if (oxTextEdit.ContextMenu == null)
                return;
            foreach (System.Windows.Forms.MenuItem mi in oxTextEdit.ContextMenu.MenuItems)
            {
                mi.Enabled = true;
                if (nazwaSzukanegoObiektu == "" && mi == definitionTextArea.ContextMenu.MenuItems["znajdzNastepny"])
                    mi.Enabled = false;
            }
        }

        /// <summary>
        /// Counterpart of EnableContextMenuItems, with no exceptions. OnPrintoutTypeChanged uses it
        /// for read-only definition types.
        /// </summary>
        private void DisableContextMenuItems(OpTextArea oxTextEdit)
        {
            if (oxTextEdit.ContextMenu == null)
                return;
            foreach (System.Windows.Forms.MenuItem mi in oxTextEdit.ContextMenu.MenuItems)
            {
                mi.Enabled = false;
            }
        }



        #region Parametry dynamiczne

        /// <summary>
        /// Builds the table behind opSublistGrid1 with columns id, Nazwa, Typ and Wartosc. id is a
        /// unique Int32 and the primary key, and the other captions are localized. If reading
        /// printout.ParametryDynamiczne throws, the grid gets one error row with id 0 and the
        /// exception text, and the method returns before the grid's editing flags are set.
        /// Otherwise each parameter adds at most one row.
        /// </summary>
        private void BuildDynamicParametersTable()
        {
            DataTable dt = new DataTable("DynamicParameterTable");
            DataColumn numericCol = new DataColumn();
            numericCol.DataType = System.Type.GetType("System.Int32");
            numericCol.ColumnName = "id";
            numericCol.Unique = true;
            dt.Columns.Add(numericCol);
            DataColumn col = new DataColumn();
            col.DataType = System.Type.GetType("System.String");
            col.ColumnName = "Nazwa";
            col.Caption = Wydruki_Resources.Kolumna_Nazwa;
            dt.Columns.Add(col);
            DataColumn col2 = new DataColumn();
            col2.DataType = System.Type.GetType("System.String");
            col2.ColumnName = "Typ";
            col2.Caption = Wydruki_Resources.Kolumna_Typ;
            dt.Columns.Add(col2);
            DataColumn col3 = new DataColumn();
            col3.DataType = System.Type.GetType("System.String");
            col3.ColumnName = "Wartosc";
            col3.Caption = Wydruki_Resources.Wartość;
            dt.Columns.Add(col3);
            DataColumn[] netVSKeys = new DataColumn[1];
            netVSKeys[0] = dt.Columns["id"];
            dt.PrimaryKey = netVSKeys;

            DataRow dr;
            // rnr is the next id and advances only when a row is added, so ids stay contiguous and
            // unique as the primary key needs. For example, parameters Boolean, Text with @EOL,
            // then Date get ids 0 and 1.
            int rnr = 0;
            IDictionary<string, DynamicParameter> list;
            try
            {
                list = printout.ParametryDynamiczne;
            }
            catch (OptimaMessageException ex) when ((UInt32)ex.MessageId == (UInt32)OptimaMessageId.BlednaDefinicjaParamDynamicznegoWNapisie)
            {
                // Reached only for the message id named in the catch filter. The error then shows
                // only in the grid row, with no message box.
                if ((UInt32)ex.MessageId == (UInt32)OptimaMessageId.BlednaDefinicjaParamDynamicznegoWNapisie)
                {
                    dr = dt.NewRow();
                    dr["id"] = 0;
                    dr["Nazwa"] = Wydruki_Resources._błąd_odczytu_;
                    dr["Typ"] = Wydruki_Resources._brak_;
                    dr["Wartosc"] = "- " + ex.Message + " -";
                    dt.Rows.Add(dr);
                    opSublistGrid1.DataSource = dt;
                    return;
                }
                else
                    throw;
            }
            catch (Exception ex)
            {
                // For any other failure a message box shows the exception text, and then the same
                // single error row is put in the grid.
                bool temp = (ex is OptimaMessageException &&
                    (UInt32)(ex as OptimaMessageException).MessageId == (UInt32)OptimaMessageId.BlednaDefinicjaParamDynamicznegoWNapisie);
                if (!temp)
                    ViewManager.ShowMessage(MessageType.Error,
                        string.Format(Wydruki_Resources.Błąd_wczytywania_parametrów_dynamicznych_definicji, ex.Message));
                dr = dt.NewRow();
                dr["id"] = 0;
                dr["Nazwa"] = Wydruki_Resources._błąd_odczytu_;
                dr["Typ"] = Wydruki_Resources._brak_;
                dr["Wartosc"] = "- " + ex.Message + " -";
                dt.Rows.Add(dr);
                opSublistGrid1.DataSource = dt;
                return;
            }
            foreach (var item in list)
            {
                DataRow row = dt.NewRow();
                try
                {
                    // Value types not listed in this switch add no row and leave rnr unchanged.
                    switch (item.Value.ValueType)
                    {
                        case DynamicParameterValueType.Boolean:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = Wydruki_Resources.Zmienna_logiczna;
                            row["Wartosc"] = item.Value.BooleanValue.ToString();
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.Complex:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = Wydruki_Resources.LookUp;
                            // A missing lookup code shows as an empty cell.
                            if (item.Value.ComplexValueCode ==  null)
                                row["Wartosc"] = "";
                            else
                                row["Wartosc"] = item.Value.ComplexValueCode;
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.Date:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = Wydruki_Resources.Data;
                            row["Wartosc"] = item.Value.DateTimeValue.ToString();
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.DecimalNumber:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = Wydruki_Resources.Liczba_rzeczywista;
                            // Date and number values are turned into text with ToString(), so
                            // their format follows the current culture.
                            row["Wartosc"] = item.Value.Value.ToString();
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.IntegerNumber:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = Wydruki_Resources.Liczba_calkowita;
                            row["Wartosc"] = item.Value.Value.ToString();
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.None:
                            row["id"] = rnr;
                            row["Nazwa"] = item.Value.Name;
                            row["Typ"] = "---";
                            row["Wartosc"] = item.Value.Value.ToString();
                            dt.Rows.Add(row);
                            rnr++;
                            break;
                        case DynamicParameterValueType.Text:
                            // Text parameters with format @ABC or @EOL are left out and use no id.
                            if (item.Value.Format != @"@ABC" && item.Value.Format != @"@EOL")
                            {
                                row["id"] = rnr;
                                row["Nazwa"] = item.Value.Name;
                                row["Typ"] = Wydruki_Resources.Tekst;
                                if (item.Value.Value == null)
                                    row["Wartosc"] = "";
                                else
                                    row["Wartosc"] = item.Value.Value.ToString();
                                dt.Rows.Add(row);
                                rnr++;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while filling a row, for example ToString on a null Value,
                    // turns that parameter into an error row with the next id. Fields already set
                    // on the row are overwritten, and the loop goes on with the remaining
                    // parameters.
                    row["id"] = rnr;
                    row["Nazwa"] = Wydruki_Resources._błąd_odczytu_;
                    row["Typ"] = Wydruki_Resources._brak_;
                    row["Wartosc"] = "- " + ex.Message + " -";
                    dt.Rows.Add(row);
                    rnr++;
                }
            }
            // These flags are set only on this path, not after the early returns for error rows.
            opSublistGrid1.DataSource = dt;
            opSublistGrid1.EditingEnabled = false;
            opSublistGrid1.AddingEnabled = false;
            opSublistGrid1.DeletingEnabled = false;
        }
        #endregion

        /// <summary>
        /// callManager is disposed through IDisposable on every disposing call, before components
        /// and before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)callManager).Dispose();
            }
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Sposób archiwizacji kopii elektronicznej
        /// <summary>
        /// Maps the archive selector to the printout: index 0 is Baza and index 1 is iBard24. Any
        /// other index leaves KopiaElGdzie as it was.
        /// </summary>
        private void RadioChange(object sender, EventArgs e)
        {
            switch (uxKopiaElektronicznaGdzie.SelectedIndex)
            {
                case 0:
                    printout.KopiaElGdzie = ArchiwumPlikuWynikowegoWydruku.Baza;
                    break;
                case 1:
                    printout.KopiaElGdzie = ArchiwumPlikuWynikowegoWydruku.iBard24;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Inverse of RadioChange. Any other stored value leaves the selector's index unchanged.
        /// </summary>
        private void LoadArchiveModeSelection()
        {
            if (printout.KopiaElGdzie == ArchiwumPlikuWynikowegoWydruku.Baza)
                uxKopiaElektronicznaGdzie.SelectedIndex = 0;
            else if (printout.KopiaElGdzie == ArchiwumPlikuWynikowegoWydruku.iBard24)
                uxKopiaElektronicznaGdzie.SelectedIndex = 1;

        }

        private void WlaczWylaczWydajnikPlikow()
        {
            // When allowSave is set, the decision comes from the stored Typ and Podtyp. Otherwise
            // it comes from the radio selections: index 2 of radioGroupOne, which is the
            // XML case in OnPrintoutTypeChanged, and index 1 of radioGroupThree.
            bool enable = (allowSave && printout.Typ == TypWydruku.XML && printout.Podtyp == PodtypWydruku.XML_Kaskadowy)
                || (!allowSave && radioGroupOne.SelectedIndex == 2 && radioGroupThree.SelectedIndex == 1);

            // When the option is not available, the box is also unchecked, so a value set earlier
            // does not stay in place.
            checkBoxNine.Enabled = enable;

            if (!enable)
                checkBoxNine.Checked = false;
        }

        /// <summary>
        /// Applies the selected printout type. Indices 0 to 4 are Crystal, GenRap, XML, sPrint and
        /// Deklaracje. Typ is written only while Definicja is empty, so once a definition exists
        /// the radio does not change the stored type. Crystal and sPrint show a binary-format note,
        /// Deklaracje shows the none placeholder, and all three are read-only with menu items
        /// disabled. GenRap and XML show the definition as editable.
        /// </summary>
        private void OnPrintoutTypeChanged(object sender, EventArgs e)
        {
            checkBoxFour.Visible = true;
            checkBoxThree.Visible = true;
            switch (radioGroupOne.SelectedIndex)
            {
                case 0://crystal
                    uxTabPage2.PageVisible = true;
                    if (printout.Definicja == string.Empty)
                        printout.Typ = TypWydruku.Crystal;
                    if (printout.Definicja != string.Empty)
                        this.definitionTextArea.Text = Wydruki_Resources._Binarny_format_Crystal_Reports_;
                    else this.definitionTextArea.Text = @"";
                    this.definitionTextArea.ReadOnly = true;
                    DisableContextMenuItems(this.definitionTextArea);
                    radioGroupThree.Enabled = false;
                    break;
                case 1:
                    uxTabPage2.PageVisible = true;
                    if (printout.Definicja == string.Empty)
                        printout.Typ = TypWydruku.GenRap;
                    this.definitionTextArea.Text = printout.Definicja;
                    this.definitionTextArea.ReadOnly = false;
                    EnableContextMenuItems(this.definitionTextArea);
                    radioGroupThree.Enabled = false;
                    break;
                case 2:
                    uxTabPage2.PageVisible = true;
                    if (printout.Definicja == string.Empty)
                        printout.Typ = TypWydruku.XML;
                    this.definitionTextArea.Text = printout.Definicja;
                    this.definitionTextArea.ReadOnly = false;
                    EnableContextMenuItems(this.definitionTextArea);
                    radioGroupThree.Enabled = true;
                    // XML hides both check boxes that every other case leaves visible from the
                    // start of this method.
                    checkBoxFour.Visible = false;
                    checkBoxThree.Visible = false;
                    break;
                case 3:
                    uxTabPage2.PageVisible = true;
                    if (printout.Definicja == string.Empty)
                        printout.Typ = TypWydruku.sPrint;
                    if (printout.Definicja != string.Empty)
                        this.definitionTextArea.Text = Wydruki_Resources._Binarny_format_sPrint;
                    else this.definitionTextArea.Text = @"";
                    this.definitionTextArea.ReadOnly = true;
                    DisableContextMenuItems(this.definitionTextArea);
                    radioGroupThree.Enabled = false;
                    // The sPrint installation check and its message run only when allowSave is
                    // false.
                    if (!allowSave && !CheckSprintInstalled())
                        ShowPrinterMissingMessage();
                    break;
                case 4:
                    // Deklaracje hides the content tab, and OnSave does not require a definition
                    // for this type.
                    uxTabPage2.PageVisible = false;
                    if (printout.Definicja == string.Empty)
                        printout.Typ = TypWydruku.Deklaracje;
                    this.definitionTextArea.Text = Wydruki_Resources._brak_;
                    this.definitionTextArea.ReadOnly = true;
                    DisableContextMenuItems(this.definitionTextArea);
                    radioGroupThree.Enabled = false;
                    break;
                // The default case leaves the menu items, radioGroupThree and the tab visibility
                // as they were.
                default:
                    this.definitionTextArea.Text = printout.Definicja;
                    this.definitionTextArea.ReadOnly = true;
                    break;
            }

            // Runs after Typ and the text area are updated. WlaczWylaczWydajnikPlikow reads Typ
            // when allowSave is set and the radio indices when it is not.
            UpdatePodtypState();
            RefreshControlStates();
            WlaczWylaczWydajnikPlikow();
        }

        /// <summary>
        /// Validating handler. The helper receives the CancelEventArgs, so it can set Cancel on an
        /// invalid pattern.
        /// </summary>
        private void ValidateOutputFileNamePattern(object sender, CancelEventArgs e)
        {
            new WydrukiNarzedziaWinForms().WalidujWzorzecNazwyPlikuWynikowegoWydruku(uxWzorzecNazwyPlikuWynikowego, e);
        }
        #endregion

        #region EmptyCtrl

        /// <summary>
        /// Validates the sender through ValidateControl with true, where the expression handler
        /// passes false, and then resets mandatoryWarning.
        /// </summary>
        private void OnDefinitionTextAreaValidating(object sender, CancelEventArgs e)
        {
            ValidateControl(sender as Control, e, true);
            mandatoryWarning = false;
        }

        /// <summary>
        /// Same validation as the definition handler but with false, and mandatoryWarning is left
        /// untouched.
        /// </summary>
        private void OnExpressionTextAreaValidating(object sender, CancelEventArgs e)
        {
            ValidateControl(sender as Control, e, false);
        }
        #endregion
    }
}
