/*
 * Loads an analysis into its edit form and sets up the form. The entry point, ladujDane, asks the
 * presenter to load the analysis, then binds the analysis properties to the controls, some through
 * paired Format/Parse handlers. It then locks controls according to supervisor mode, the standard
 * flag and the password, and switches on change tracking. ApplyStandardRestrictions and
 * ApplyPasswordLock both write the passwordProtected field and the removeButton tooltip, so
 * whichever runs last sets those. The remaining handlers keep track of the last focused text area,
 * fill path fields from file and folder dialogs, and convert between radio buttons and the export
 * format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Analizy
{
    public partial class EdycjaAnalizyView : OpEditForm,
        IEdycjaAnalizyView
    {
        /// <summary>
        /// Must finish setting up the form before it is shown. If anything inside the try block
        /// throws, LadowanieDanych is reset and the exception goes on to the caller. In that case
        /// the change tracking at the end is never registered.
        /// </summary>
        public void ladujDane()
        {
            try
            {
                displayTabPage.PageVisible = false;

                // Grid add/delete/edit requests are routed to the row handlers in this class.
                KeyUp += OnFormKeyUp;
                itemsListGrid.AddNewItem += AddOperatorRow;
                itemsListGrid.DeleteSelectedItems += DeleteSelectedRow;
                itemsListGrid.EditItem += ShowRowEditor;

                // Sets the starting value of textEdit, the field that records which text area had
                // focus last; the three GotFocus handlers below update it.
                textEdit = queryTextArea;
                queryTextArea.GotFocus += OnQueryGotFocus;
                definitionTextArea.GotFocus += OnDefinitionGotFocus;
                footerTextArea.GotFocus += OnBasicConditionGotFocus;

                TextAreaMenu_Re(queryTextArea);
                BuildAnalysisContextMenu(definitionTextArea);
                BuildConditionContextMenu();

                // Each button edit opens a different picker: ownerButtonEdit a template .xml file,
                // formulaButtonEdit the export file, firstButtonEdit an .exe program,
                // secondButtonEdit a folder.
                ownerButtonEdit.ButtonClick += OnTemplateButtonClick;
                formulaButtonEdit.ButtonClick += OnFileNameButtonClick;
                firstButtonEdit.ButtonClick += OnProgramButtonClick;
                secondButtonEdit.ButtonClick += OnExportFolderButtonClick;

                // Every step after this reads analysis, so the presenter loads it before any
                // binding or check.
                presenter.ZaladujAnalize();
                // Stays true while controls are being bound. It is set back to false both in the
                // catch block and after the try block.
                analysis.LadowanieDanych = true;

                // Read once here; ApplyStandardRestrictions and the visibleCheckBox setup below
                // both depend on this cached value.
                supervisorMode = presenter.SupervisorMode();

                chartDefinitionTextArea.DataBindings.Add("Text", analysis, "DefinicjaPrezentacjiWizard");


                // The standard flag is written only for a saved analysis, as "0" when standard and
                // "1" when not. For a new analysis (ID 0) widthTextBox keeps its designer text
                // while heightTextBox shows "0".
                if (analysis.ID != 0)
                    widthTextBox.Text = analysis.Standardowa ? "0" : "1";
                heightTextBox.Text = analysis.ID.ToString();

                nameTextBox.DataBindings.Add("Text", analysis, "Nazwa");
                // An ID of 0 marks a new analysis, so the title switches to the add caption and
                // both timestamps start at the current time.
                if (analysis.ID == 0)
                {
                    Text = Analizy_Resources.Dodaj_analizę;
                    analysis.TS_Mod = DateTime.Now;
                    analysis.TS_Zal = DateTime.Now;
                }
                // For a clone, the Copy resource text is appended in parentheses; for example, a
                // name "Sales" becomes "Sales (" + Copy + ")".
                if(Clone)
                {
                    analysis.Nazwa = analysis.Nazwa + " (" + Properties.Resources.Copy + ")";
                    Text = Analizy_Resources.Klonuj_analizę;
                }


                queryTextArea.DataBindings.Add("Text", analysis, "Zapytanie");
                // Both type radio buttons are bound to the same Typ property, one through a direct
                // flag converter and one through an inverted one, so at most one of them shows as
                // checked for a given Typ.
                var binding = new Binding("Checked", analysis, "Typ");
                binding.Format += AnalysisTypeOneToFlag;
                binding.Parse += FlagToAnalysisType;
                typeRadioButton2.DataBindings.Add(binding);
                var binding1 = new Binding("Checked", analysis, "Typ");
                binding1.Format += AnalysisTypeOneToInvertedFlag;
                binding1.Parse += FlagToAnalysisTypeInverted;
                typeRadioButton1.DataBindings.Add(binding1);

                aliasTextBox.DataBindings.Add("Text", analysis, "Autor");
                periodTextBox.DataBindings.Add("Text", analysis, "Wersja");
                // The creation and modification times are copied as text once here, not bound, so
                // later changes to them are not shown.
                startLabel.Text = analysis.TS_Zal.ToString();
                noteLabel.Text = analysis.TS_Mod.ToString();
                noteTextArea.DataBindings.Add("Text", analysis, "Opis");

                definitionTextArea.DataBindings.Add("Text", analysis, "DefinicjaPrezentacji");


                // Only a supervisor sees the standard checkbox. It can be edited only for a new
                // analysis whose parentAnalysisId is -1. The name box shrinks by 145 pixels to
                // make room, for example from 400 to 255 wide.
                if (supervisorMode)
                {
                    visibleCheckBox.Visible = true;
                    visibleCheckBox.Checked = analysis.Standardowa;
                    var enable = analysis.ID == 0 && parentAnalysisId == -1;
                    visibleCheckBox.Enabled = enable;
                    nameTextBox.Size = new Size(nameTextBox.Size.Width - 145, nameTextBox.Size.Height);
                }
                // This binding is added in every mode, so Standardowa stays bound even when the
                // checkbox is hidden.
                visibleCheckBox.DataBindings.Add("Checked", analysis, "Standardowa");


                // Same paired pattern as Typ: two radio buttons share TypPrezentacji through a
                // normal and an inverted converter.
                var bindingTyplisty = new Binding("Checked", analysis, "TypPrezentacji");
                bindingTyplisty.Format += PresentationTypeOneToFlag;
                bindingTyplisty.Parse += FlagToPresentationType;
                scopeRadioButton2.DataBindings.Add(bindingTyplisty);
                var bindingTypzestawienie = new Binding("Checked", analysis, "TypPrezentacji");
                bindingTypzestawienie.Format += PresentationTypeOneToInvertedFlag;
                bindingTypzestawienie.Parse += FlagToPresentationTypeInverted;
                scopeRadioButton1.DataBindings.Add(bindingTypzestawienie);

                formulaButtonEdit.DataBindings.Add("Text", analysis, "ExpNazwaPliku");
                uxDopisuj.DataBindings.Add("Checked", analysis, "ExpDolaczDoPliku");
                ownerButtonEdit.DataBindings.Add("Text", analysis, "ExpSzablon");

                // Four radio-style controls share ExpFormat. Each one's Format handler reports
                // whether the format is its own, and its Parse handler writes its own format back
                // only when the control is checked.
                var bindingFormatExportu = new Binding("Checked", analysis, "ExpFormat");
                bindingFormatExportu.Format += uxQweryImage_Dragging;
                bindingFormatExportu.Parse += CheckedFlagToExportFormat;
                sourceRadioButton.DataBindings.Add(bindingFormatExportu);
                var bindingFormatExportuPdf = new Binding("Checked", analysis, "ExpFormat");
                bindingFormatExportuPdf.Format += ExportFormatToCheckedFlag;
                bindingFormatExportuPdf.Parse += ParseCheckedToFormat3;
                uxFormatExcel.DataBindings.Add(bindingFormatExportuPdf);
                var bindingFormatExportuExcel = new Binding("Checked", analysis, "ExpFormat");
                bindingFormatExportuExcel.Format += FormatIsFormat4;
                bindingFormatExportuExcel.Parse += ParseCheckedToFormat4;
                formatRadioButton2.DataBindings.Add(bindingFormatExportuExcel);
                var bindingFormatExportuXml = new Binding("Checked", analysis, "ExpFormat");
                bindingFormatExportuXml.Format += FormatIsFormat2;
                bindingFormatExportuXml.Parse += ParseCheckedToFormat2;
                formatRadioButton1.DataBindings.Add(bindingFormatExportuXml);
                limitCheckBox.DataBindings.Add("Checked", analysis,
                    "WyswietlOknoPrezentacjiWynikow");

                groupCheckBox2.DataBindings.Add("Checked", analysis, "ExpPrzekazDoProgramu");
                firstButtonEdit.DataBindings.Add("Text", analysis, "ExpProgram");
                groupCheckBox1.DataBindings.Add("Checked", analysis,
                    "ExpWyslijEMail");
                titleTextBox.DataBindings.Add("Text", analysis, "ExpEMailAdres");

                groupCheckBox3.DataBindings.Add("Checked", analysis, "ExpZapiszDoPliku");
                secondButtonEdit.DataBindings.Add("Text", analysis, "ExpKatalog");
                footerTextArea.DataBindings.Add("Text", analysis, "WarunekPodstawowy");
                headerTextArea.DataBindings.Add("Text", analysis, "WarunekAuto");


                InitOperatorsGrid();
                removeButton.ToolTip = Analizy_Resources.Ustaw_hasło_dla_analizy;
                uxStatusMessageProvider.SetStatusMessage(removeButton, Analizy_Resources.Ustaw_hasło_dla_analizy);

                // Order matters here. ApplyStandardRestrictions first sets every control to its
                // unlocked or standard state, and then the password lock, if a password is set,
                // overrides that with a full read-only state.
                ApplyStandardRestrictions();
                if (analysis.Haslo != "")
                {
                    ApplyPasswordLock();
                }

                // Selects every tab page in turn and then returns to the first one, so each page
                // has been current once during loading. For example, with three pages the index
                // goes 0, 1, 2 and then back to 0.
                for (int a = 0; a < mainTabControl.TabPages.Count; a++)
                {
                    mainTabControl.SelectedTabPageIndex = a;
                }
                mainTabControl.SelectedTabPageIndex = 0;
                nameTextBox.Focus();
                RefreshSelectionMode();
            }
            catch(Exception e)
            {
                analysis.LadowanieDanych = false;
                throw e;
            }


            // Change tracking is turned on only after the loading flag is cleared, once the
            // bindings have already filled the controls.
            analysis.LadowanieDanych = false;

            uxChangeTrackingProvider.SetTrackChanges(nameTextBox, true);
            uxChangeTrackingProvider.SetTrackChanges(visibleCheckBox, true);
            uxChangeTrackingProvider.SetTrackChanges(typeRadioButton2, true);
            uxChangeTrackingProvider.SetTrackChanges(typeRadioButton1, true);
            uxChangeTrackingProvider.SetTrackChanges(scopeRadioButton2, true);
            uxChangeTrackingProvider.SetTrackChanges(scopeRadioButton1, true);
            uxChangeTrackingProvider.SetTrackChanges(rangeRadioGroup, true);

            uxChangeTrackingProvider.SetTrackChanges(queryTextArea, true);
            uxChangeTrackingProvider.SetTrackChanges(definitionTextArea, true);
            uxChangeTrackingProvider.SetTrackChanges(chartDefinitionTextArea, true);

            uxChangeTrackingProvider.SetTrackChanges(alignRadioButton3, true);
            uxChangeTrackingProvider.SetTrackChanges(alignRadioButton2, true);
            uxChangeTrackingProvider.SetTrackChanges(alignRadioButton1, true);
            uxChangeTrackingProvider.SetTrackChanges(countSpin, true);

            uxChangeTrackingProvider.SetTrackChanges(aliasTextBox, true);
            uxChangeTrackingProvider.SetTrackChanges(periodTextBox, true);
            uxChangeTrackingProvider.SetTrackChanges(noteTextArea, true);
            uxChangeTrackingProvider.SetTrackChanges(footerTextArea, true);
        }

        /// <summary>
        /// Makes every editable control read-only or disabled, including export settings and the
        /// menu items 01–28 except 17, and it disables confirmButton and clearButton. It sets
        /// passwordProtected and changes the removeButton tooltip to the unlock text.
        /// ApplyStandardRestrictions undoes all of this.
        /// </summary>
        private void ApplyPasswordLock()
        {
            nameTextBox.Properties.ReadOnly = true;
            typeRadioButton2.Properties.ReadOnly = true;
            typeRadioButton1.Properties.ReadOnly = true;
            scopeRadioButton2.Properties.ReadOnly = true;
            scopeRadioButton1.Properties.ReadOnly = true;
            rangeRadioGroup.Enabled = false;
            queryTextArea.Properties.ReadOnly = true;
            definitionTextArea.Properties.ReadOnly = true;
            chartDefinitionTextArea.ReadOnly = true;
            alignRadioButton3.Properties.ReadOnly = true;
            alignRadioButton2.Properties.ReadOnly = true;
            alignRadioButton1.Properties.ReadOnly = true;
            countSpin.Properties.ReadOnly = true;
            optionsGroup.Enabled = false;
            aliasTextBox.Properties.ReadOnly = true;
            periodTextBox.Properties.ReadOnly = true;
            noteTextArea.Properties.ReadOnly = true;
            formulaButtonEdit.ReadOnly = true;
            uxDopisuj.ReadOnly = true;
            sourceRadioButton.ReadOnly = true;
            uxFormatExcel.ReadOnly = true;
            formatRadioButton2.ReadOnly = true;
            formatRadioButton1.ReadOnly = true;
            ownerButtonEdit.ReadOnly = true;
            limitCheckBox.ReadOnly = true;
            groupCheckBox3.ReadOnly = true;
            groupCheckBox2.ReadOnly = true;
            groupCheckBox1.ReadOnly = true;
            secondButtonEdit.ReadOnly = true;
            firstButtonEdit.ReadOnly = true;
            titleTextBox.ReadOnly = true;
            confirmButton.Enabled = false;
            clearButton.Enabled = false;
            menuItem01.Enabled = false;
            menuItem02.Enabled = false;
            menuItem03.Enabled = false;
            footerTextArea.ReadOnly = true;
            menuItem04.Enabled = false;
            menuItem05.Enabled = false;
            menuItem06.Enabled = false;
            menuItem07.Enabled = false;
            menuItem08.Enabled = false;
            menuItem09.Enabled = false;
            menuItem10.Enabled = false;
            menuItem11.Enabled = false;
            menuItem12.Enabled = false;
            menuItem13.Enabled = false;
            menuItem14.Enabled = false;
            menuItem15.Enabled = false;
            menuItem16.Enabled = false;
            menuItem18.Enabled = false;
            menuItem19.Enabled = false;
            menuItem20.Enabled = false;
            menuItem21.Enabled = false;
            menuItem22.Enabled = false;
            menuItem23.Enabled = false;
            menuItem24.Enabled = false;
            menuItem25.Enabled = false;
            menuItem26.Enabled = false;
            menuItem27.Enabled = false;
            menuItem28.Enabled = false;

            passwordProtected = true;

            removeButton.ToolTip = Optima.Common.View.WinForms.Properties.Analizy_Resources.Odbezpiecz_analizę;
            uxStatusMessageProvider.SetStatusMessage(removeButton, Optima.Common.View.WinForms.Properties.Analizy_Resources.Odbezpiecz_analizę);
        }
        /// <summary>
        /// For a non-supervisor editing a standard analysis, this locks the definition controls
        /// (name, type, query, definitions, description fields) and menu items 04–28. Otherwise it
        /// unlocks them. After that, in either case, it re-enables the export, scope, alignment and
        /// count controls, menu items 01–03, the footer area and confirmButton, and it clears
        /// passwordProtected. So it also reverses ApplyPasswordLock.
        /// </summary>
        private void ApplyStandardRestrictions()
        {

            if (!supervisorMode && analysis.Standardowa)
            {
                nameTextBox.Properties.ReadOnly = true;
                typeRadioButton2.Properties.ReadOnly = true;
                typeRadioButton1.Properties.ReadOnly = true;
                rangeRadioGroup.Enabled = false;
                queryTextArea.Properties.ReadOnly = true;
                definitionTextArea.Properties.ReadOnly = true;
                chartDefinitionTextArea.ReadOnly = true;
                aliasTextBox.Properties.ReadOnly = true;
                periodTextBox.Properties.ReadOnly = true;
                noteTextArea.Properties.ReadOnly = true;
                limitCheckBox.ReadOnly = true;
                clearButton.Enabled = false;

                menuItem04.Enabled = false;
                menuItem05.Enabled = false;
                menuItem06.Enabled = false;
                menuItem07.Enabled = false;
                menuItem08.Enabled = false;
                menuItem09.Enabled = false;
                menuItem10.Enabled = false;
                menuItem11.Enabled = false;
                menuItem12.Enabled = false;
                menuItem13.Enabled = false;
                menuItem14.Enabled = false;
                menuItem15.Enabled = false;
                menuItem16.Enabled = false;
                menuItem18.Enabled = false;
                menuItem19.Enabled = false;
                menuItem20.Enabled = false;
                menuItem21.Enabled = false;
                menuItem22.Enabled = false;
                menuItem23.Enabled = false;
                menuItem24.Enabled = false;
                menuItem25.Enabled = false;
                menuItem26.Enabled = false;
                menuItem27.Enabled = false;
                menuItem28.Enabled = false;
            }
            else
            {
                nameTextBox.Properties.ReadOnly = false;
                typeRadioButton2.Properties.ReadOnly = false;
                typeRadioButton1.Properties.ReadOnly = false;
                rangeRadioGroup.Enabled = true;
                queryTextArea.Properties.ReadOnly = false;
                definitionTextArea.Properties.ReadOnly = false;
                chartDefinitionTextArea.ReadOnly = false;
                aliasTextBox.Properties.ReadOnly = false;
                periodTextBox.Properties.ReadOnly = false;
                noteTextArea.Properties.ReadOnly = false;
                limitCheckBox.ReadOnly = false;
                clearButton.Enabled = true;

                menuItem04.Enabled = true;
                menuItem05.Enabled = true;
                menuItem06.Enabled = true;
                menuItem07.Enabled = true;
                menuItem08.Enabled = true;
                menuItem09.Enabled = true;
                menuItem10.Enabled = true;
                menuItem11.Enabled = true;
                menuItem12.Enabled = true;
                menuItem13.Enabled = true;
                menuItem14.Enabled = true;
                menuItem15.Enabled = true;
                menuItem16.Enabled = true;
                menuItem18.Enabled = true;
                menuItem19.Enabled = true;
                menuItem20.Enabled = true;
                menuItem21.Enabled = true;
                menuItem22.Enabled = true;
                menuItem23.Enabled = true;
                menuItem24.Enabled = true;
                menuItem25.Enabled = true;
                menuItem26.Enabled = true;
                menuItem27.Enabled = true;
                menuItem28.Enabled = true;
            }
            menuItem01.Enabled = true;
            menuItem02.Enabled = true;
            menuItem03.Enabled = true;
            footerTextArea.ReadOnly = false;
            optionsGroup.Enabled = true;
            scopeRadioButton2.Properties.ReadOnly = false;
            scopeRadioButton1.Properties.ReadOnly = false;
            alignRadioButton3.Properties.ReadOnly = false;
            alignRadioButton2.Properties.ReadOnly = false;
            alignRadioButton1.Properties.ReadOnly = false;
            countSpin.Properties.ReadOnly = false;
            formulaButtonEdit.ReadOnly = false;
            uxDopisuj.ReadOnly = false;
            sourceRadioButton.ReadOnly = false;
            uxFormatExcel.ReadOnly = false;
            formatRadioButton2.ReadOnly = false;
            formatRadioButton1.ReadOnly = false;
            ownerButtonEdit.ReadOnly = false;
            groupCheckBox3.ReadOnly = false;
            groupCheckBox2.ReadOnly = false;
            groupCheckBox1.ReadOnly = false;
            secondButtonEdit.ReadOnly = false;
            firstButtonEdit.ReadOnly = false;
            titleTextBox.ReadOnly = false;
            confirmButton.Enabled = true;

            passwordProtected = false;

            removeButton.ToolTip = Optima.Common.View.WinForms.Properties.Analizy_Resources.Zabezpiecz_analizę;
            uxStatusMessageProvider.SetStatusMessage(removeButton, Optima.Common.View.WinForms.Properties.Analizy_Resources.Zabezpiecz_analizę);
        }

        void OnFormKeyUp(object sender, KeyEventArgs e)
        {
            // The search key opens the find dialog only while the first tab page is selected; on
            // other pages the key is ignored here.
            if (mainTabControl.SelectedTabPageIndex == 0 && e.KeyData.IsSearch())
            {
                ShowFindTextDialog();
            }
        }

        #region "Focus"

        /// <summary>
        /// The three focus handlers keep textEdit pointing at whichever of the definition, query or
        /// basic-condition text areas was focused last.
        /// </summary>
        void OnDefinitionGotFocus(object sender, EventArgs e)
        {
            textEdit = definitionTextArea;
        }

        void OnQueryGotFocus(object sender, EventArgs e)
        {
            textEdit = queryTextArea;
        }

        void OnBasicConditionGotFocus(object sender, EventArgs e)
        {
            textEdit = footerTextArea;
        }
        #endregion

        #region "Wybór plików/programów"
        void OnExportFolderButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The result of ShowDialog is not checked. Instead the field is updated only when a
            // non-empty path comes back, so an empty selection leaves the existing folder text
            // unchanged.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowDialog();
            if (!string.IsNullOrEmpty(fbd.SelectedPath))
                secondButtonEdit.Text = fbd.SelectedPath;
        }

        void OnProgramButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The file name is taken in the FileOk handler, which runs only when the user confirms
            // a file, so cancelling changes nothing.
            var fbd = new SaveFileDialog();
            fbd.FileOk += OnProgramFileOk;
            fbd.Filter = Analizy_Resources.FileDialog_Programy + " (*.exe)|*.exe";
            fbd.ShowDialog();
        }

        void OnProgramFileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Activate brings the edit form back to the front before the chosen path is written
            // into its field.
            this.Activate();

            if (sender is SaveFileDialog)
            {
                firstButtonEdit.Text = (sender as SaveFileDialog).FileName;
            }
        }

        void OnFileNameButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var fbd = new SaveFileDialog();
            fbd.FileOk += OnFileNameFileOk;
            // Filter entries follow the "label (pattern)|pattern" form, giving five choices: txt,
            // xls, wmf, xml and all files.
            fbd.Filter = Analizy_Resources.FileDialog_Pliki_TXT + " (*.txt)|*.txt|" + Analizy_Resources.FileDialog_Pliki_Excel + " (*.xls)|*.xls|" + Analizy_Resources.FileDialog_Pliki_WMF + " (*.wmf)|*.wmf|" + Analizy_Resources.FileDialog_Pliki_XML + " (*.xml)|*.xml|" + Analizy_Resources.FileDialog_Wszystkie_pliki + " (*)|*";
            fbd.ShowDialog();
        }

        void OnFileNameFileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Activate();

            if (sender is SaveFileDialog)
            {
                formulaButtonEdit.Text = (sender as SaveFileDialog).FileName;
            }
        }

        /// <summary>
        /// The template picker is limited to .xml files, and the chosen path goes into
        /// ownerButtonEdit through OnTemplateFileOk.
        /// </summary>
        void OnTemplateButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var fbd = new SaveFileDialog();
            fbd.FileOk += OnTemplateFileOk;
            fbd.Filter = Analizy_Resources.FileDialog_Pliki_XML + " (*.xml)|*.xml";
            fbd.ShowDialog();
        }

        void OnTemplateFileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Activate();

            if (sender is SaveFileDialog)
            {
                ownerButtonEdit.Text = (sender as SaveFileDialog).FileName;
            }
        }
        #endregion

        /// <summary>
        /// Parse handler for formatRadioButton1: when the control is checked it writes XML to
        /// ExpFormat; when unchecked it leaves e.Value as it is.
        /// </summary>
        void ParseCheckedToFormat2(object sender, ConvertEventArgs e)
        {
            if ((bool)(e.Value)) e.Value = FormatEksportuWynikowAnalizy.XML;
        }

        /// <summary>
        /// Format handler for formatRadioButton1: the control shows checked only when ExpFormat is
        /// XML; any other format shows unchecked.
        /// </summary>
        void FormatIsFormat2(object sender, ConvertEventArgs e)
        {
            if ((FormatEksportuWynikowAnalizy)e.Value == FormatEksportuWynikowAnalizy.XML) e.Value = true;
            else e.Value = false;
        }

        /// <summary>
        /// Parse handler for formatRadioButton2: when checked it writes WMF; when unchecked it
        /// leaves the value as it is.
        /// </summary>
        void ParseCheckedToFormat4(object sender, ConvertEventArgs e)
        {
            if ((bool)(e.Value)) e.Value = FormatEksportuWynikowAnalizy.WMF;
        }

        /// <summary>
        /// Format handler for formatRadioButton2: the control shows checked only for WMF; for
        /// example, XML or Excel shows unchecked.
        /// </summary>
        void FormatIsFormat4(object sender, ConvertEventArgs e)
        {
            if ((FormatEksportuWynikowAnalizy)e.Value == FormatEksportuWynikowAnalizy.WMF) e.Value = true;
            else e.Value = false;
        }

        /// <summary>
        /// Bound to uxFormatExcel; when checked it writes Excel to ExpFormat.
        /// </summary>
        void ParseCheckedToFormat3(object sender, ConvertEventArgs e)
        {
            // An unchecked value is left as it is, so only the control being checked changes
            // ExpFormat.
            if ((bool)(e.Value)) e.Value = FormatEksportuWynikowAnalizy.Excel;
        }
    }

}
