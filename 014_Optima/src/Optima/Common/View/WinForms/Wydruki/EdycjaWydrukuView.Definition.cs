/*
 * Handles the definition part of the printout edit form: exporting and importing the printout's
 * Definicja text to and from files, opening it in the external editor, clearing it, running the
 * printout to refresh dynamic variables, and switching the form to read-only. File transfers take
 * one of two paths: when the application uses data from a terminal client, RDPFile dialogs and a
 * temporary local file carry the bytes to or from the remote side; otherwise the form's
 * saveFileDialog and openFileDialog are shown, and the separate handlers SaveDefinitionToFile and
 * LoadDefinitionFromFile do the writing and reading. ApplyContextToPrintout copies the shared
 * printoutContext onto a Wydruk before it is edited or run, and ShowDynamicParametersDialog is
 * attached to the printout's parameter event only for the length of those calls.
 */
namespace Optima.Common.View.WinForms.Wydruki
{
    using System;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;

    using DevExpress.XtraBars;

    using Optima.Common.View.Presenters;
    using Optima.Common.Logic.Wydruki;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using Optima.Common.Logic;
    using Optima.Common.View.Wydruki;

    using RDPFileLib;
    using System.IO;

    public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
    {
        private void ExportDefinition(object sender, EventArgs e)
        {
            string FName, FFilter;
            // A non-empty textAreaThree triggers a confirmation first; any answer other than Yes
            // or OK cancels the export before any file dialog appears.
            if (!String.IsNullOrEmpty(textAreaThree.Text))
            {
                var result = ViewManager.ShowMessage(Optima.Common.OptimaMessageId.Odbezpieczenie_wydruku_spowoduje_usuniecie_poprzedniego_z_definicji);
                if (result != System.Windows.Forms.DialogResult.Yes && result != System.Windows.Forms.DialogResult.OK)
                    return;
            }
            // The printout name becomes the suggested file name, with path and wildcard characters
            // replaced by underscores, e.g. "Faktura A/B: 2" gives "Faktura A_B_ 2".
            FName = printout.Nazwa;
            FName = FName.Replace('\\', '_');
            FName = FName.Replace('/', '_');
            FName = FName.Replace(':', '_');
            FName = FName.Replace('*', '_');
            FName = FName.Replace('<', '_');
            FName = FName.Replace('>', '_');
            FName = FName.Replace('|', '_');
            // A printout type other than the four listed below leaves the filter empty.
            FFilter = "";
            switch (printout.Typ)
            {
                case TypWydruku.Crystal:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_Crystal_Reports + " (*.RPT)|*.RPT";
                    break;
                case TypWydruku.GenRap:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_GenRap + " (*.GRS)|*.GRS";
                    break;
                case TypWydruku.sPrint:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_sPrint + " (*.SP)|*.SP";
                    break;
                case TypWydruku.XML:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_XML + " (*.XPT)|*.XPT";
                    break;
            }
            // Any nonzero value selects the terminal-client path; zero uses the local dialogs.
            if (presenter.Context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                RDPFile RDP = new RDPFile();
                // FName is passed by ref, so the name chosen on the client replaces the suggested
                // one.
                DialogResult RdpResult = RDP.ShowSaveFileDialog(ref FName, FFilter);
                if (RdpResult.IsPositive())
                {
                    // The definition is written to a temporary local file first because
                    // SaveFileToRemoteClient takes a local source path; the temporary file is
                    // deleted once that call returns.
                    string TempFName = FileHelper.GetSafeTempFileName(null);
                    StrUtils Conv = new StrUtils();
                    FileStream FStrm = File.Create(TempFName);
                    // An empty definition skips the write, so an empty file is sent.
                    if (this.printout.Definicja.Length > 0)
                        FStrm.Write(Conv.str2buf(printout.Definicja, false), 0, printout.Definicja.Length);
                    FStrm.Close();
                    RDP.SaveFileToRemoteClient(FName, TempFName);
                    FileInfo file = new FileInfo(TempFName);
                    file.Delete();
                }
            }
            else
            {
                // The dialog result is ignored here; the file itself is written by
                // SaveDefinitionToFile, which reads saveFileDialog.FileName, so the name and
                // filter are set before the dialog opens.
                saveFileDialog.FileName = FName;
                saveFileDialog.Filter = FFilter;
                saveFileDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Takes CancelEventArgs, the shape of a file dialog's confirmation event, and writes the
        /// definition to the name confirmed in saveFileDialog; File.Create overwrites an existing
        /// file of that name. It never sets e.Cancel.
        /// </summary>
        private void SaveDefinitionToFile(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string FName = saveFileDialog.FileName;
            StrUtils Conv = new StrUtils();
            FileStream FStrm = File.Create(FName);
            if (this.printout.Definicja.Length > 0)
                FStrm.Write(Conv.str2buf(printout.Definicja, false), 0, printout.Definicja.Length);
            FStrm.Close();
        }

        /// <summary>
        /// Mirrors ExportDefinition with the same type-to-filter mapping, but asks for no
        /// confirmation and suggests no file name.
        /// </summary>
        private void ImportDefinition(object sender, EventArgs e)
        {
            string FFilter;
            FFilter = "";
            switch (printout.Typ)
            {
                case TypWydruku.Crystal:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_Crystal_Reports + " (*.RPT)|*.RPT";
                    break;
                case TypWydruku.GenRap:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_GenRap + " (*.GRS)|*.GRS";
                    break;
                case TypWydruku.sPrint:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_sPrint + " (*.SP)|*.SP";
                    break;
                case TypWydruku.XML:
                    FFilter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_XML + " (*.XPT)|*.XPT";
                    break;
            }

            if (presenter.Context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                RDPFile RDP = new RDPFile();
                string FName = "";
                // An empty returned name leaves the printout and the text area unchanged.
                RDP.ShowOpenFileDialog(out FName, FFilter, "");
                if (FName.Length > 0)
                {
                    // The remote file is copied into a temporary local file, read whole into a
                    // buffer sized to the stream length, converted with buf2str and stored as the
                    // new definition; the temporary file is then deleted.
                    string TempFName = FileHelper.GetSafeTempFileName(null);
                    RDP.UploadFileFromRemoteClient(FName, TempFName);
                    FileStream FStrm = File.Open(TempFName, FileMode.Open, FileAccess.Read);

                    StrUtils Conv = new StrUtils();
                    byte[] FBuf = new byte[FStrm.Length];
                    FStrm.Read(FBuf, 0, (int)(FStrm.Length));
                    printout.Definicja = Conv.buf2str(FBuf, false);
                    definitionTextArea.Text = printout.Definicja;
                    FStrm.Close();
                    FileInfo file = new FileInfo(TempFName);
                    file.Delete();
                    // The view is refreshed only after both printout.Definicja and the text area
                    // hold the new text.
                    UpdateDefinitionView(null, null);
                }
            }
            else
            {
                // The name is cleared so no earlier choice is offered; LoadDefinitionFromFile does
                // the actual read from openFileDialog.FileName.
                openFileDialog.FileName = "";
                openFileDialog.Filter = FFilter;
                openFileDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Reads the whole confirmed file into printout.Definicja and the text area, then refreshes
        /// the view the same way as the terminal-client branch of ImportDefinition.
        /// </summary>
        private void LoadDefinitionFromFile(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string FName = openFileDialog.FileName;
            FileStream FStrm = File.Open(FName, FileMode.Open, FileAccess.Read);
            StrUtils Conv = new StrUtils();
            byte[] FBuf = new byte[FStrm.Length];
            FStrm.Read(FBuf, 0, (int)(FStrm.Length));
            printout.Definicja = Conv.buf2str(FBuf, false);
            definitionTextArea.Text = printout.Definicja;
            FStrm.Close();
            UpdateDefinitionView(null, null);
        }

        private void EditDefinition(object sender, EventArgs e)
        {
            // The printout gets the current window context before editing, so the editor works
            // with the same filters, keys and GenRap settings that a run would use.
            ApplyContextToPrintout(printout);
            // While the editor runs, any request from the printout for dynamic parameters opens
            // ShowDynamicParametersDialog; the handler is removed afterwards so repeated edits do
            // not attach it more than once.
            printout.UstawParametryWydrukuEvent += ShowDynamicParametersDialog;
            // WczytajWydruk runs inside StartOpenWait, with the editing message shown meanwhile.
            presenter.Context.LogManager.StartOpenWait(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Edycja_definicji_wydruku, () =>
            {
                WydrukiNarzedziaWinForms Narzedzia = new WydrukiNarzedziaWinForms();
                Narzedzia.WczytajWydruk(printout);
            });
            printout.UstawParametryWydrukuEvent -= ShowDynamicParametersDialog;
            // Only XML and GenRap definitions are copied back to the text area and length box
            // after editing. Other types leave the shown text unchanged.
            if (printout.Typ == TypWydruku.XML || printout.Typ == TypWydruku.GenRap)
            {
				definitionTextArea.Text = printout.Definicja;
                // Focus followed by a zero selection length leaves the new text shown without any
                // selection.
                definitionTextArea.Focus();
                definitionTextArea.SelectionLength = 0;
                lengthTextBox.Text = printout.Definicja.Length.ToString();
            }
        }

        private void ClearDefinition(object sender, EventArgs e)
        {
            // Both the model and the text area are emptied before the view refresh, so the two
            // stay in step.
            printout.Definicja = "";
            definitionTextArea.Text = "";
            UpdateDefinitionView(sender, e);
        }

        private void LoadDynamicParameters(object sender, EventArgs e)
        {
            // ImportDynamicDefinitionParameters runs under the wait message for reading dynamic
            // parameters from the definition.
            presenter.Context.LogManager.StartOpenWait(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Wczytywanie_parametrów_dynamicznych_zawartych_w_definicji_wydruku, ImportDynamicDefinitionParameters);
        }

        private void RefreshDynamicVariables(object sender, EventArgs e)
        {
            // The printout is executed first so ZmienneDynamiczneWydruku holds fresh values before
            // the tree is reloaded with them and the current selectedItems.
            RunPrintout(printout);
            dynamicVariablesTree.OdswierzDane(printout.ZmienneDynamiczneWydruku, selectedItems, true);
        }

        private void RunPrintout(Wydruk wydruk)
        {
            WydrukiNarzedziaWinForms narzedzia = new WydrukiNarzedziaWinForms();
            // The default device type is switched to Podglad for this run only and restored on
            // both exits: directly when no device is created, otherwise in the finally block.
            UrzadzenieWydrukuTyp TypUrzadzenia = wydruk.DomyslnyTypUrzadzenia;
            wydruk.DomyslnyTypUrzadzenia = UrzadzenieWydrukuTyp.Podglad;
            // A null device means initialization produced nothing to print to, and the run is
            // abandoned.
            object URZ = narzedzia.InicjalizujUrzadzenieWydruku(wydruk, false, dynamicVariables);
            if (URZ == null)
            {
                wydruk.DomyslnyTypUrzadzenia = TypUrzadzenia;
                return;
            }

            try
            {
                ApplyContextToPrintout(wydruk);

                wydruk.UstawParametryWydrukuEvent += ShowDynamicParametersDialog;
                // The wait message depends on the printout kind: FunkcjaDodatkowa shows the
                // extra-function text, every other kind shows the printing text.
                string info = wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa ? Optima.Common.View.WinForms.Properties.Wydruki_Resources.Wykonywanie_funkcji_dodatkowej : Optima.Common.View.WinForms.Properties.Wydruki_Resources.Wykonywanie_wydruku;
                presenter.Context.LogManager.StartOpenWait(info, () =>
                {
                    // Tool logging is set up before WydrukujDodatkowo and collected right after
                    // it, all inside the wait callback.
                    WydrukiNarzedziaWinForms.UstawLogiNarzedzi();
                    narzedzia.WydrukujDodatkowo(URZ, wydruk);
                    narzedzia.PobierzLogiNarzedzi();
                });
                wydruk.UstawParametryWydrukuEvent -= ShowDynamicParametersDialog;
            }
            finally
            {
                wydruk.DomyslnyTypUrzadzenia = TypUrzadzenia;
            }
        }

        /// <summary>
        /// Handles the printout's parameter event: shows the dynamic-parameters form modally with
        /// the event's printout, parameters, variables and selections, and reports back through
        /// e.Wynik, which is true only when the form closes with OK. The using block disposes the
        /// form after the result is read.
        /// </summary>
        private void ShowDynamicParametersDialog(object sender, Optima.Common.Logic.Wydruki.Wydruk.ParametryWydrukuEventArgs e)
        {
            using (ParametryDynamiczneWydrukow parForm = new ParametryDynamiczneWydrukow(this.Context, e.Wydruk, e.ParametryDynamiczne, e.ZmienneDynamiczne, e.Zaznaczenia))
            {
                parForm.ShowDialog();
                e.Wynik = parForm.DialogResult == DialogResult.OK;
            }
        }

        private void ApplyContextToPrintout(Wydruk wl)
        {
            // Copies filter, sort, key, window and extra-info settings, then the GenRap settings,
            // from the shared printoutContext onto the given printout, overwriting what it held;
            // EditDefinition and RunPrintout call this before handing the printout to the tools.
            wl.FiltrAplikacji = printoutContext.ApplicationFilter;
            wl.FiltrWymuszany = printoutContext.ForcedFilter;
            wl.SortowanieAplikacji = printoutContext.ApplicationSortOrder;
            wl.KluczeWBazieKonfig = printoutContext.KeysInConfigDB;
            wl.KolumnyKlucza = printoutContext.KeyColumns;
            wl.NazwaKolumnyKluczaGlownego = printoutContext.MainKeyColumnName;
            wl.ZapytanieOKlucze = printoutContext.KeysSQLExpresion;
            wl.TypOkna = printoutContext.WindowType;
            wl.InfoDod = printoutContext.AddInfo;

            //genrapowe info
            wl.GenRapReportType = printoutContext.GenRapReportType;
            wl.GenRapNewReportInitObjects = printoutContext.GenRapNewReportInitObjects;
            wl.GenRapContextAttribute = printoutContext.GenRapContextAttribute;
            wl.GenRapSecurityAccessibleAttributes = printoutContext.GenRapSecurityAccessibleAttributes;
            wl.GenRapSecurityForbiddenObjects = printoutContext.GenRapSecurityForbiddenObjects;
            wl.GenRapSecurityObligatoryFilters = printoutContext.GenRapSecurityObligatoryFilters;
        }

        /// <summary>
        /// Metoda dla każdego komponentu odbezpieczającego załatwia problem zmiany na tryb tylko do odczytu
        /// </summary>
        private void LockControls()
        {
            // Input fields become read-only, while radio groups and buttons are disabled instead.
            nameTextBox.Properties.ReadOnly = true;
            radioGroupOne.Enabled = false;
            radioGroupThree.Enabled = false;
            radioGroupTwo.Enabled = false;
            radioGroupFour.Enabled = false;            
            optionCheckBoxOne.Properties.ReadOnly = true;
            dropDownFour.Properties.ReadOnly = true;
            numericSpinThree.Properties.ReadOnly = true;
            uxWzorzecNazwyPlikuWynikowego.Properties.ReadOnly = true;
            checkBoxNine.Properties.ReadOnly = true;
            optionCheckBoxTwo.Properties.ReadOnly = true;
            dropDownOne.Properties.ReadOnly = true;
            checkBoxSeven.Properties.ReadOnly = true;
            numericSpinTwo.Properties.ReadOnly = true;
            numericSpinOne.Properties.ReadOnly = true;
            dropDownTwo.Properties.ReadOnly = true;
            dropDownThree.Properties.ReadOnly = true;
            checkBoxEight.Properties.ReadOnly = true;
            definitionTextArea.Properties.ReadOnly = true;
            buttonFour.Enabled = false;
            checkBoxFour.Properties.ReadOnly = true;
            checkBoxThree.Properties.ReadOnly = true;
            checkBoxSix.Properties.ReadOnly = true;
            checkBoxFive.Properties.ReadOnly = true;
            buttonSix.Enabled = false;
            buttonFive.Enabled = false;
            buttonThree.Enabled = false;
            textAreaThree.Properties.ReadOnly = true;
            buttonTwo.Enabled = false;
            textAreaTwo.Properties.ReadOnly = true;
            textBoxTwo.Properties.ReadOnly = true;
            textBoxThree.Properties.ReadOnly = true;
            textAreaFour.Properties.ReadOnly = true;
            checkBoxTen.Properties.ReadOnly = true;
            dropDownFive.Properties.ReadOnly = true;

            // Zmiana widoku menu kontekstowego tylko do odczytu
            // Dla pola definicji (definitionTextArea)
            foreach (MenuItem item in definitionTextArea.ContextMenu.MenuItems)
            {
                // Dodanie wyjątków
                if (item == definitionTextArea.ContextMenu.MenuItems["znajdzNastepny"] || item == definitionTextArea.ContextMenu.MenuItems["znajdz"])
                    continue;

                // Wyłączenie wszystkich opcji
                item.Enabled = false;
            }

            // Dla TextBox (textAreaThree, textAreaFour)
            foreach (MenuItem item in textAreaThree.ContextMenu.MenuItems)
            {
                // Every item of textAreaThree's menu is disabled, with no exceptions for the find
                // items kept in the definition area.
                item.Enabled = false;
            }
            // textAreaFour's context menu is disabled fully as well.
            foreach (MenuItem item in textAreaFour.ContextMenu.MenuItems)
            {
                item.Enabled = false;
            }

            // Wyszarzenie przycisku "Zapisz"
            uxSaveButton.Enabled = false;

            // Umieszczenie informacji dla tryb odbezpieczenia programu

            // Tooltip
            isLocked = true;
            // The unlock button's tooltip and status-bar message both get the same unlock text,
            // pointing the user to the way out of read-only mode.
            unlockButton.ToolTip = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odbezpiecz_wydruk;
            // Statuslnie
            uxStatusMessageProvider.SetStatusMessage(unlockButton, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odbezpiecz_wydruk);
        }
    }
}
