/*
 * Loads a printout into the edit form and keeps the form's controls in step with the printout's
 * type, subtype and definition. ladujDane asks the presenter to load the printout, binds most
 * controls to printout properties, maps enum values to radio-group indices, locks controls for
 * password-protected or standard printouts and registers controls for change tracking. The
 * radio-group handlers write the chosen index back to the printout. UpdatePodtypState,
 * RefreshControlStates and UpdateDefinitionView enable, disable or fill controls from that same
 * printout state. printout.NieSprawdzajUprawnien stays true for the whole load and is reset to
 * false on both the success and the failure path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using Optima.Common.Logic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
    {
        /// <summary>
        /// Fills the form from the printout, and the order of steps matters. The application
        /// filter, the context menus and the permission flag are set before
        /// presenter.ZaladujWydruk. Every binding and every index is set after it, so they read the
        /// loaded values. Change tracking is switched on only once all values and the lock state
        /// are in place.
        /// </summary>
        public void ladujDane()
        {
            try
            {
                printout.FiltrAplikacji = applicationFilter;
                dynamicVariablesTree.BudujDrzewoParametrow();
                BuildDynamicParameterContextMenu(textAreaThree, true);
                BuildDynamicParameterContextMenu(definitionTextArea, false);
                CreateExpressionContextMenu();
                AttachBeforeShowMenuHandler();
                // Stays true only while loading. Both the catch block and the normal exit set it
                // back to false.
                printout.NieSprawdzajUprawnien = true;
                presenter.ZaladujWydruk();
                printout.ZmienneDynamiczne = dynamicVariables;
                isSupervisor = presenter.SupervisorMode();
                // An ID of 0 is treated as a new printout. It gets the "add" title and copies its
                // electronic-copy and digital-signature settings from printoutSet when one is
                // given. Only an existing printout gets the dynamic parameters table built.
                if (printout.ID == 0)
                {
                    this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Dodaj_wydruk;
                    if (printoutSet != null)
                    {
                        // Full data is loaded first, so the three copied properties come from a
                        // complete set and not a partial one.
                        printoutSet.LadujDaneKompletne(true);
                        printout.KopiaEl = printoutSet.KopiaEl;
                        printout.KopiaElGdzie = printoutSet.KopiaElGdzie;
                        printout.PodpisCyfrowy = printoutSet.PodpisCyfrowy;
                    }
                    printout.OdswiezDanePoWykonaniu = false;
                }
                else
                    BuildDynamicParametersTable();
                // A clone gets " (" + the Copy resource + ")" added to its name. Because this runs
                // before nameTextBox is bound, the box shows the changed name. For example, a name
                // "X" becomes "X (" + Copy + ")".
                if (Clone)
                {
                    printout.Nazwa += " (" + Properties.Resources.Copy + ")";
                    this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Klonuj_wydruk;
                }
                uxWydrukID.Text = string.Format(Optima.Common.View.WinForms.Properties.Wydruki_Resources.ID_wydruku_0, printout.ID.ToString());
                nameTextBox.DataBindings.Add("Text", printout, "Nazwa");
                numericSpinThree.DataBindings.Add("Value", printout, "IloscKopii");
                uxWzorzecNazwyPlikuWynikowego.DataBindings.Add("Text", printout, "WzorzecNazwyPlikuWynikowego");
                checkBoxNine.DataBindings.Add("Checked", printout, "LaczPDF");
                // Type-to-index map: Crystal 0, GenRap 1, XML 2, sPrint 3, Deklaracje 4. Any other
                // type leaves the current index as it is. OnSubtypeChanged and UpdatePodtypState
                // read index 2 as meaning XML.
                switch (printout.Typ)
                {
                    case TypWydruku.Crystal:
                        radioGroupOne.SelectedIndex = 0;
                        break;
                    case TypWydruku.GenRap:
                        radioGroupOne.SelectedIndex = 1;
                        break;
                    case TypWydruku.XML:
                        radioGroupOne.SelectedIndex = 2;
                        break;
                    case TypWydruku.sPrint:
                        radioGroupOne.SelectedIndex = 3;
                        break;
                    case TypWydruku.Deklaracje:
                        radioGroupOne.SelectedIndex = 4;
                        break;
                }
                // A standard printout shows no selected type at all, whatever its Typ is.
                if (printout.Standardowy) radioGroupOne.SelectedIndex = -1;
                // The handler is subscribed before UpdatePodtypState, so the subtype index set
                // there can already raise OnSubtypeChanged.
                radioGroupThree.SelectedIndexChanged += new EventHandler(OnSubtypeChanged);
                UpdatePodtypState();
                // Called directly with radioGroupOne as sender, so the type-dependent state is
                // applied once for the loaded type.
                OnPrintoutTypeChanged(radioGroupOne, new EventArgs());
                LoadSelectionHandling();
                LoadQueueHandling();
                uxOdswiezDanePoWykonaniu.DataBindings.Add("Checked", printout, "OdswiezDanePoWykonaniu");
                optionCheckBoxOne.DataBindings.Add("Checked", printout, "Seryjny");
                LoadDeviceTypes();
                // Standard printouts skip the export-format list here, and they also skip it in
                // RefreshControlStates.
                if(!printout.Standardowy) LoadExportFormats();
                // The printer list is set as DataSource before SelectedItem is bound, so the bound
                // DrukarkaDomyslnaDB value can be matched against the list items.
                dropDownOne.DataSource = presenter.ListaDrukarek();
                dropDownOne.DataBindings.Add("SelectedItem", printout, "DrukarkaDomyslnaDB");
                checkBoxSeven.DataBindings.Add("Checked", printout, "Eco");
                numericSpinOne.DataBindings.Add("Value", printout, "MarginesG");
                numericSpinTwo.DataBindings.Add("Value", printout, "MarginesL");
                optionCheckBoxTwo.DataBindings.Add("Checked", printout, "SortujKopie");
                uxKopiaElektroniczna.DataBindings.Add("Checked", printout, "KopiaEl");
                LoadArchiveModeSelection();
                uxPodpisCyfrowy.DataBindings.Add("Checked", printout, "PodpisCyfrowy");
                checkBoxEight.DataBindings.Add("Checked", printout, "DaneFirmyJednostkaSamorzadowa");
                // Maps each Duplex value to its display text. dropDownTwo shows these entries, and
                // its SelectedItem is bound to printout.Duplex.
                var duplexDict = new Dictionary<Duplex, string>();
                duplexDict.Add(Duplex.Default, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Domyślnie);
                duplexDict.Add(Duplex.Vertical, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Pionowo);
                duplexDict.Add(Duplex.Horizontal, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Poziomo);
                duplexDict.Add(Duplex.Simplex, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Brak);
                dropDownTwo.DataSource = duplexDict;
                dropDownTwo.DataBindings.Add("SelectedItem", printout, "Duplex");
                checkBoxFour.DataBindings.Add("Checked", printout, "IgnorujFiltrApp");
                checkBoxThree.DataBindings.Add("Checked", printout, "IgnorujKluczApp");
                checkBoxSix.DataBindings.Add("Checked", printout, "UkryjDefinicje");
                checkBoxFive.DataBindings.Add("Checked", printout, "Kompresja");
                textAreaThree.DataBindings.Add("Text", printout, "Parametry");
                textAreaTwo.DataBindings.Add("Text", printout, "Opis");
                textBoxTwo.DataBindings.Add("Text", printout, "Autor");
                textBoxThree.DataBindings.Add("Text", printout, "Wersja");
                // The created and modified timestamps are copied once as text and not bound, so
                // they do not change while the form is open.
                uxUtworzono.Text = printout.TS_Zal.ToString();
                uxModyfikacja.Text = printout.TS_Mod.ToString();
                textAreaFour.DataBindings.Add("Text", printout, "WarunekPodstawowy");
                uxWarunekAuto.DataBindings.Add("Text", printout, "WarunekAuto");
                // Each connection path is added to the existing text with a newline after it. The
                // text therefore ends with a newline when there is at least one path, and stays
                // unchanged when the list is empty.
                foreach (string el in printout.SciezkiPodlaczenWydruku)
                    uxPodlaczenia.Text += el + System.Environment.NewLine;
                checkBoxTen.DataBindings.Add("Checked", printout, "eTeczka");
                // The SelectedItem binding is added before LoadETeczkaParts sets the DataSource.
                dropDownFive.DataBindings.Add("SelectedItem", printout, "eTeczkaCzesc");
                // Which parts are listed depends on checkBoxTen.Checked, which the line above
                // bound to printout.eTeczka.
                LoadETeczkaParts();
                UpdateEditability();
                // A non-empty password or a standard printout locks the controls.
                if (printout.Haslo != "" || printout.Standardowy)
                {
                    LockControls();
                }
                DisableInsertMenuItems(definitionTextArea);
                DisableInsertMenuItems(textAreaThree);
                DisableMenuItemsIfReadOnly();
                // Selects every tab page once in turn, then goes back to the first page so the
                // form opens on it.
                for (int i = 0; i < uxTabControl.TabPages.Count; i++)
                {
                    uxTabControl.SelectedTabPageIndex = i;
                }
                uxTabControl.SelectedTabPageIndex = 0;
                nameTextBox.Focus();
                // Registers each control whose edits should count as changes. This happens after
                // loading, so the values set above are the starting point.
                uxChangeTrackingProvider.SetTrackChanges(nameTextBox, true);
                uxChangeTrackingProvider.SetTrackChanges(numericSpinThree, true);
                uxChangeTrackingProvider.SetTrackChanges(uxWzorzecNazwyPlikuWynikowego, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxNine, true);
                uxChangeTrackingProvider.SetTrackChanges(radioGroupOne, true);
                uxChangeTrackingProvider.SetTrackChanges(radioGroupThree, true);
                uxChangeTrackingProvider.SetTrackChanges(radioGroupTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(radioGroupFour, true);
                uxChangeTrackingProvider.SetTrackChanges(dropDownFour, true);
                uxChangeTrackingProvider.SetTrackChanges(dropDownThree, true);
                uxChangeTrackingProvider.SetTrackChanges(uxOdswiezDanePoWykonaniu, true);
                uxChangeTrackingProvider.SetTrackChanges(optionCheckBoxOne, true);
                uxChangeTrackingProvider.SetTrackChanges(dropDownOne, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxSeven, true);
                uxChangeTrackingProvider.SetTrackChanges(numericSpinOne, true);
                uxChangeTrackingProvider.SetTrackChanges(numericSpinTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(dropDownTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(optionCheckBoxTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(uxKopiaElektroniczna, true);
                uxChangeTrackingProvider.SetTrackChanges(uxKopiaElektronicznaGdzie, true);
                uxChangeTrackingProvider.SetTrackChanges(uxPodpisCyfrowy, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxEight, true);
                uxChangeTrackingProvider.SetTrackChanges(definitionTextArea, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxFour, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxThree, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxSix, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxFive, true);
                uxChangeTrackingProvider.SetTrackChanges(textAreaThree, true);
                uxChangeTrackingProvider.SetTrackChanges(textAreaTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(textBoxTwo, true);
                uxChangeTrackingProvider.SetTrackChanges(textBoxThree, true);
                uxChangeTrackingProvider.SetTrackChanges(checkBoxTen, true);
                uxChangeTrackingProvider.SetTrackChanges(dropDownFive, true);
                // Called with null arguments, which the method does not use. This applies the
                // definition-dependent state (type groups, OK button, buttonFour, length box) for
                // the loaded printout.
                UpdateDefinitionView(null, null);
            }    
            catch (Exception)
            {
                // Resets the permission flag before rethrowing, so a failed load does not leave
                // checks switched off. The bare throw keeps the original stack trace.
                printout.NieSprawdzajUprawnien = false;
                throw;
            }
            printout.NieSprawdzajUprawnien = false;
            // Runs after the permission flag is reset. OnSubtypeChanged also calls it after each
            // subtype change.
            WlaczWylaczWydajnikPlikow();
            // This is cleared last, after WlaczWylaczWydajnikPlikow, so the freshly loaded form starts with
            // nothing to save.
            allowSave = false;
        }
        /// <summary>
        /// Replaces the part list with the presenter's list for the current eTeczka checkbox state.
        /// </summary>
        private void LoadETeczkaParts()
        {
            dropDownFive.DataSource = presenter.eTeczkiCzesci(checkBoxTen.Checked);
        }
        /// <summary>
        /// Mirrors printout.Podtyp into radioGroupThree. It sets whether the group is enabled from
        /// the currently selected type and sets which subtype, if any, is shown as selected.
        /// </summary>
        void UpdatePodtypState()
        {
            switch (printout.Podtyp)
            {
                case PodtypWydruku.XML_Tekstowy:
                    // The subtype group is editable only while type index 2 (XML) is selected.
                    // Only XML_Kaskadowy shows a selected subtype. XML_Tekstowy and XML_Inny show none.
                    radioGroupThree.Enabled = (radioGroupOne.SelectedIndex == 2);
                    radioGroupThree.SelectedIndex = -1;
                    break;
                case PodtypWydruku.XML_Kaskadowy:
                    radioGroupThree.Enabled = (radioGroupOne.SelectedIndex == 2);
                    radioGroupThree.SelectedIndex = 1;
                    break;
                case PodtypWydruku.XML_Inny:
                    radioGroupThree.Enabled = (radioGroupOne.SelectedIndex == 2);
                    radioGroupThree.SelectedIndex = -1;
                    break;
                // Any non-XML subtype disables the subtype group and clears its selection,
                // whatever type is selected.
                default:
                    radioGroupThree.Enabled = false;
                    radioGroupThree.SelectedIndex = -1;
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the device-type list from the printout's supported types. RefreshControlStates
        /// calls it again, so the old binding is cleared first; WinForms throws if the same
        /// property is bound twice.
        /// </summary>
        private void LoadDeviceTypes()
        {
            dropDownFour.DataBindings.Clear();
            var typyUrzadzen = printout.ObslugiwaneTypyUrzadzen();
            // Entries are added in this fixed order, and only for types found in the supported
            // list. The order in which the printout returns them does not matter.
            var typyUrzadzenDict = new Dictionary<UrzadzenieWydrukuTyp, string>();
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.Domyslne)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.Domyslne, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Domyślne);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.Podglad)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.Podglad, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Podgląd);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.DrukarkaDomyslna)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Drukarka_domyślna);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.DrukarkaInna)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.DrukarkaInna, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Drukarka_inna);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.PlikEksp)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.PlikEksp, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Plik_eksportu);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.EMail)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.EMail, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Email);
            if (typyUrzadzen.Contains(UrzadzenieWydrukuTyp.Uruchomienie)) typyUrzadzenDict.Add(UrzadzenieWydrukuTyp.Uruchomienie, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_Uruchomienie);
            dropDownFour.DataSource = typyUrzadzenDict;
            // With at least one supported type, a default that is not supported is replaced by the
            // first element of the supported list before binding. For example, with supported
            // [Podglad, PlikEksp] and default DrukarkaDomyslna, the default becomes Podglad. With
            // no supported types nothing is bound and nothing is selected.
            if (printout.ObslugiwaneTypyUrzadzen().Count > 0)
            {
                if (!printout.ObslugiwaneTypyUrzadzen().Contains(printout.DomyslnyTypUrzadzenia))
                {
                    printout.DomyslnyTypUrzadzenia = printout.ObslugiwaneTypyUrzadzen()[0];
                }
                dropDownFour.DataBindings.Add("SelectedItem", printout, "DomyslnyTypUrzadzenia");
            }
            else
            {
                dropDownFour.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Builds the export-format list from printout.ObslugiwaneFormatyEksportu, using
        /// UrzadzenieWydruku.NazwaFormatuEksportu for the display names. A null list gives an empty
        /// dictionary.
        /// </summary>
        private void LoadExportFormats()
        {
            var exportFormatyDict = new Dictionary<UrzadzenieWydrukuFormatEksportu, string>();
            var urzadzenie = new UrzadzenieWydruku(printout.DomyslnyTypUrzadzenia);
            if(printout.ObslugiwaneFormatyEksportu != null)
            {
                foreach (var format in printout.ObslugiwaneFormatyEksportu)
                {
                    exportFormatyDict.Add(format, UrzadzenieWydruku.NazwaFormatuEksportu(format));
                }
            }

            
            // Cleared before rebinding, because RefreshControlStates calls this method again after
            // each subtype change.
            dropDownThree.DataBindings.Clear();
            dropDownThree.DataSource = exportFormatyDict;
            // If the current default format is not in the dictionary, the key of First() is
            // written to the printout before SelectedItem is bound to it. An empty dictionary
            // leaves the default as it is and clears the selection.
            if (exportFormatyDict.Count > 0)
            {
                if(!exportFormatyDict.ContainsKey(printout.DomyslnyFormatEksportu))
                {
                    printout.DomyslnyFormatEksportu = exportFormatyDict.First().Key;
                }
                dropDownThree.DataBindings.Add("SelectedItem", printout, "DomyslnyFormatEksportu");
            }
            else
            {
                dropDownThree.SelectedIndex = -1;
            }      
        }

        /// <summary>
        /// Index-to-value map: 0 Brak, 1 TabelaTymczasowa, 2 KlauzulaIn. Any other index, such as
        /// -1, leaves TypObslugiZaznaczen unchanged.
        /// </summary>
        private void OnSelectionHandlingChanged(object sender, System.EventArgs e)
        {
            switch(radioGroupTwo.SelectedIndex)
            {
                case 0:
                    printout.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.Brak;
                    break;
                case 1:
                    printout.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.TabelaTymczasowa;
                    break;
                case 2:
                    printout.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.KlauzulaIn;
                    break;
            }
        }

        /// <summary>
        /// The reverse of OnSelectionHandlingChanged. A value outside the three mapped ones leaves
        /// the group's selection as it is.
        /// </summary>
        private void LoadSelectionHandling()
        {
            if(printout.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.Brak)
            {
                radioGroupTwo.SelectedIndex = 0;
            }
            if(printout.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
            {
                radioGroupTwo.SelectedIndex = 1;
            }
            if (printout.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
            {
                radioGroupTwo.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Index-to-value map: 0 Brak, 1 Silnik, 2 Wydruk. Any other index leaves TypObslugiKolejki
        /// unchanged.
        /// </summary>
        private void OnQueueHandlingChanged(object sender, System.EventArgs e)
        {
            switch (radioGroupFour.SelectedIndex)
            {
                case 0:
                    printout.TypObslugiKolejki = TypObslugiKolejkiWydrukow.Brak;
                    break;
                case 1:
                    printout.TypObslugiKolejki = TypObslugiKolejkiWydrukow.Silnik;
                    break;
                case 2:
                    printout.TypObslugiKolejki = TypObslugiKolejkiWydrukow.Wydruk;
                    break;
            }
        }

        /// <summary>
        /// The reverse of OnQueueHandlingChanged, using the same index order. An unmapped value
        /// leaves the selection unchanged.
        /// </summary>
        private void LoadQueueHandling()
        {
            if (printout.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Brak)
            {
                radioGroupFour.SelectedIndex = 0;
            }
            if (printout.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Silnik)
            {
                radioGroupFour.SelectedIndex = 1;
            }
            if (printout.TypObslugiKolejki == TypObslugiKolejkiWydrukow.Wydruk)
            {
                radioGroupFour.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Works out again which controls are enabled from the current type, subtype and
        /// definition. It then reloads the export-format and device-type lists for non-standard
        /// printouts.
        /// </summary>
        private void RefreshControlStates()
        {
            // An XML printout whose subtype is not XML_Kaskadowy has no printer, duplex or margin
            // settings. XML_Inny also loses copies, copy sorting and export format.
            if (printout.Typ == TypWydruku.XML && printout.Podtyp != PodtypWydruku.XML_Kaskadowy)
            {
                dropDownOne.Enabled = false;
                checkBoxSeven.Visible = false;
                dropDownTwo.Enabled = false;
                numericSpinOne.Enabled = false;
                numericSpinTwo.Enabled = false;
                if (printout.Podtyp == PodtypWydruku.XML_Inny)
                {
                    uxIloscKopiLabel.Enabled = false;
                    numericSpinThree.Enabled = false;
                    optionCheckBoxTwo.Enabled = false;
                    dropDownThree.Enabled = false;
                }
                else
                {
                    uxIloscKopiLabel.Enabled = true;
                    optionCheckBoxTwo.Enabled = true;
                    dropDownThree.Enabled = true;
                }
            }
            else
            {
                // Every type other than XML, and XML_Kaskadowy, turns the printer, duplex, margin,
                // copies, copy-sorting and export-format controls back on.
                dropDownOne.Enabled = true;
                dropDownTwo.Enabled = true;
                numericSpinOne.Enabled = true;
                numericSpinTwo.Enabled = true;
                numericSpinThree.Enabled = true;
                optionCheckBoxTwo.Enabled = true;
                dropDownThree.Enabled = true;
            }

            // buttonFour is changed here only while the definition is empty. Standard and Crystal
            // printouts disable it. Other types need an unlocked form outside Preview mode, must
            // not be Deklaracje, and must have sPrint installed when the type is sPrint. With a
            // non-empty definition the button keeps whatever UpdateDefinitionView last set.
            if (printout.Definicja.Length == 0)
            {
                if (printout.Standardowy || printout.Typ == TypWydruku.Crystal)
                    buttonFour.Enabled = false;
                else
                    buttonFour.Enabled = !isLocked &&
                        this.EditMode != Optima.Common.View.EditMode.Preview &&
                        printout.Typ != TypWydruku.Deklaracje &&
                        (printout.Typ != TypWydruku.sPrint || CheckSprintInstalled());
            }
            UpdatePasswordButtonState();
            // Both lists are read again after the enabling above, so they follow the current type
            // and subtype. Standard printouts keep their lists as loaded.
            if (!printout.Standardowy) 
            {
                LoadExportFormats();
                LoadDeviceTypes();
            }
        }

        /// <summary>
        /// Runs when the subtype selection changes. The subtype is written to the printout only
        /// while the definition is still empty. Controls and the file-generation state are
        /// refreshed in every case.
        /// </summary>
        private void OnSubtypeChanged(object sender, EventArgs e)
        {
            if (printout.Definicja == string.Empty)
            {
                // Index-to-subtype map: 0 XML_Tekstowy, 1 XML_Kaskadowy, 2 XML_Inny. Any other
                // index, such as -1, keeps the current subtype.
                switch (radioGroupThree.SelectedIndex)
                {
                    case 0:
                        printout.Podtyp = PodtypWydruku.XML_Tekstowy;
                        break;
                    case 1:
                        printout.Podtyp = PodtypWydruku.XML_Kaskadowy;
                        break;
                    case 2:
                        printout.Podtyp = PodtypWydruku.XML_Inny;
                        break;
                }
                // Run right after the subtype is written, so the lock on the printing group
                // matches the new subtype.
                UpdateEditLock();
            }

            RefreshControlStates();

            WlaczWylaczWydajnikPlikow();
        }

        /// <summary>
        /// Passing false releases the lock on the printing group again when the subtype is anything
        /// other than XML_Inny.
        /// </summary>
        private void UpdateEditLock()
        {
            // An XML_Inny subtype locks the whole printing group (printer and margins).
            uxDrukowanieGroup.LockRecursive(printout.Podtyp == PodtypWydruku.XML_Inny);
        }

        /// <summary>
        /// Has an event-handler signature and is also called directly with nulls. A non-supervisor
        /// viewing a standard printout gets only the length and disabled type groups. In every
        /// other case the definition text is synced into the printout where the type allows it, and
        /// controls are enabled by whether the definition is empty.
        /// </summary>
        void UpdateDefinitionView(object sender, EventArgs e)
        {
            if(!isSupervisor && printout.Standardowy)
            {
                lengthTextBox.Text = printout.Definicja.Length.ToString();
                radioGroupOne.Enabled = false;
                radioGroupThree.Enabled = false;
            }
            else
            {
                if(!printout.Standardowy)
                {
                    // Only text-based types copy the text area into Definicja. For Crystal, sPrint
                    // and Deklaracje the area shows a placeholder instead, and that placeholder is
                    // never written back.
                    if (printout.Typ != TypWydruku.Crystal &&
                        printout.Typ != TypWydruku.sPrint &&
                        printout.Typ != TypWydruku.Deklaracje)
                    {
                        printout.Definicja = definitionTextArea.Text;
                        // Clears any text selection in the definition area after its text is
                        // copied.
                        definitionTextArea.SelectionLength = 0;
                    }
                    else
                    {
                        // An empty binary definition shows the _brak_ resource for Deklaracje and
                        // an empty area for Crystal and sPrint. A non-empty one shows the matching
                        // resource text in place of the content.
                        if(string.IsNullOrEmpty(printout.Definicja))
                        {
                            if (printout.Typ == TypWydruku.Deklaracje)
                                definitionTextArea.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources._brak_;
                            else
                                definitionTextArea.Text = "";
                        }
                        else
                        {
                            if (printout.Typ == TypWydruku.Crystal)
                                definitionTextArea.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources._Binarny_format_Crystal_Reports_;
                            else if (printout.Typ == TypWydruku.sPrint)
                                definitionTextArea.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources._Binarny_format_sPrint;
                            else if (printout.Typ == TypWydruku.Deklaracje)
                                definitionTextArea.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources._brak_;
                            
                        }
                    }

                }
                // The check runs after the copy above, so for text-based types the state follows
                // what is in the text area right now. For example, a GenRap area holding "abc"
                // gives length 3, fixes the type, enables OK and shows "3".
                if (printout.Definicja.Length < 1 )
                {
                    // With an empty definition the type can still be chosen, and the subtype group
                    // only when XML (index 2) is selected. OK stays disabled until a definition
                    // exists.
                    radioGroupOne.Enabled = true;
                    radioGroupThree.Enabled = (radioGroupOne.SelectedIndex == 2);
                    okButton.Enabled = false;
                    if (printout.Standardowy || printout.Typ == TypWydruku.Crystal ||
                        printout.Typ == TypWydruku.sPrint || printout.Typ == TypWydruku.Deklaracje)
                        buttonFour.Enabled = false;
                    else
                        buttonFour.Enabled = !isLocked &&
                            this.EditMode != Optima.Common.View.EditMode.Preview;
                }
                else
                {
                    // Once a definition exists, the type and subtype are fixed and saving is
                    // allowed. Crystal, and standard printouts for supervisors, can also enable
                    // buttonFour here. Deklaracje never can, and sPrint only when it is installed.
                    radioGroupOne.Enabled = false;
                    radioGroupThree.Enabled = false;
                    okButton.Enabled = true;
                    buttonFour.Enabled = !isLocked &&
                        this.EditMode != Optima.Common.View.EditMode.Preview &&
                        printout.Typ != TypWydruku.Deklaracje &&
                        (printout.Typ != TypWydruku.sPrint || CheckSprintInstalled());
                }
                // Shows the definition length as a character count, e.g. "0" for an empty
                // definition.
                lengthTextBox.Text = printout.Definicja.Length.ToString();
            }
        }

        private void OnDefinitionEnter(object sender, EventArgs e)
        {
            // Clears any selection when the definition area gets focus, so entering it does not
            // leave text selected.
            definitionTextArea.SelectionLength = 0;
        }

    }
}
