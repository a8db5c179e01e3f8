/*
 * Drives page navigation and completion of a DevExpress wizard that edits a dynamic parameter
 * object, keeping that object in step with the form's controls. Control-change handlers write the
 * name, the hidden flag and the control type into dynamicParameter, then regenerate its source
 * text through RefreshSource. RefreshSource also fills the source editor and the emptyText field
 * that ParametrDyn exposes. OnWizardPageChanging validates each page on the way forward and
 * redirects the target page, so only the settings page matching the chosen type is visited.
 * Finishing stores the edited source, sets hasChanges so the closing confirmation is skipped,
 * raises Saved and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Analizy
{
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        /// <summary>
        /// Subscribers are kept in lastEventHandler, which both finish paths invoke only after the
        /// source text has been copied into dynamicParameter.Source, so a handler reading
        /// ParametrDyn at that point gets the final text.
        /// </summary>
        public event EventHandler Saved
        {
            add { lastEventHandler += value; }
            remove { lastEventHandler -= value; }
        }

        /// <summary>
        /// Returns the stored cursorPosition as is, with no check against the length of any text.
        /// </summary>
        public int PoczatekZaznaczenia
        {
            get
            {
                return this.cursorPosition;
            }
        }

        /// <summary>
        /// Returns the stored endPosition as is, in the same way as PoczatekZaznaczenia.
        /// </summary>
        public int KoniecZaznaczenia
        {
            get
            {
                return this.endPosition;
            }
        }

        /// <summary>
        /// Reads and writes the same emptyText field that RefreshSource and the finish handlers
        /// overwrite, so a value set from outside lasts only until the next source refresh or
        /// finish.
        /// </summary>
        public string ParametrDyn
        {
            get { return emptyText; }
            set { emptyText = value; }
        }

        /// <summary>
        /// Checking shows the hide-condition editor, its button and label, and marks the parameter
        /// hidden; unchecking hides them and also empties the condition text, so no earlier
        /// condition stays in the editor.
        /// </summary>
        private void OnHiddenCheckedChanged(object sender, EventArgs e)
        {
            if (uxUkryjParametr.Checked)
            {
                uxWarunekUkryj.Visible = true;
                uxWarunekUkryjButton.Visible = true;
                uxWarunekUkryjLabel.Visible = true;
                dynamicParameter.Hidden = true;
            }
            else
            {
                uxWarunekUkryj.Visible = false;
                uxWarunekUkryjButton.Visible = false;
                uxWarunekUkryjLabel.Visible = false;
                uxWarunekUkryj.Text = "";
                dynamicParameter.Hidden = false;
            }
        }

        /// <summary>
        /// Every change to the name box updates dynamicParameter.Name and regenerates the source
        /// preview at once.
        /// </summary>
        private void OnNameTextChanged(object sender, EventArgs e)
        {
            dynamicParameter.Name = uxNazwaParametru.Text;
            OnSourceRefresh(sender, e);
        }

        /// <summary>
        /// Looks for colon, vertical bar and apostrophe, adding each one found plus a space to the
        /// message text. The what argument picks the message: 0 shows InvalidName with %1, 1 shows
        /// InvalidDescription with [%1]; any other value shows nothing but the result is still
        /// true. Example: "a:b'c" builds ": ' " and returns true.
        /// </summary>
        [Localizable(false)]
        private bool HasForbiddenCharacters(string source, int what)
        {
            bool bretval = false;
            string s = string.Empty;

            if (source.Contains(":"))
            {
                s += ": "; 
                bretval = true;
            }
            if (source.Contains("|"))
            {
                s += "| ";
                bretval = true;
            }
            if (source.Contains("'"))
            {
                s += "' ";
                bretval = true;
            }
            if (bretval)
            {
                if (what == 0) this.Context.ViewManager.ShowMessage(OptimaMessageId.InvalidName, new MessageParameter("%1", s));
                if (what == 1) this.Context.ViewManager.ShowMessage(OptimaMessageId.InvalidDescription, new MessageParameter("[%1]", s));
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Sets hasChanges before Close so OnFormClosingConfirm returns at once without asking. The
        /// editor text, which may have been edited by hand once the source page became writable,
        /// becomes both emptyText and dynamicParameter.Source before Saved subscribers run.
        /// </summary>
        private void CompleteWizard(object sender, CancelEventArgs e)
        {
            hasChanges = true;
            this.emptyText = uxZrodloParametru.Text;
            dynamicParameter.Source = emptyText;
            lastEventHandler(this, new EventArgs());
            this.Close();
        }

        /// <summary>
        /// Routes the wizard's finish button through CompleteWizard so it follows the same
        /// save-and-close steps.
        /// </summary>
        private void OnFinishButtonClick(object sender, WizardButtonClickEventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            CompleteWizard(sender, args);
        }

        /// <summary>
        /// Repeats the steps of CompleteWizard for the completion page's finish event, so a change
        /// to the save order has to be made in both places.
        /// </summary>
        private void OnCompletePageFinish(object sender, EventArgs e)
        {
            hasChanges = true;
            this.emptyText = uxZrodloParametru.Text;
            dynamicParameter.Source = emptyText;
            lastEventHandler(this, new EventArgs());
            this.Close();
        }

        /// <summary>
        /// Cancel only closes; because hasChanges is still false unless a finish ran, the closing
        /// handler asks for confirmation when AskBeforeClose is set.
        /// </summary>
        private void OnCancelled(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// After a finish the early return lets the save path close without a prompt. Otherwise,
        /// with AskBeforeClose set, answering No cancels the close and the wizard stays open; any
        /// other answer closes it without saving.
        /// </summary>
        private void OnFormClosingConfirm(object sender, FormClosingEventArgs e)
        {
            if (hasChanges)
                return;

            if (this.AskBeforeClose && Context.ViewManager.ShowMessage(MessageType.Question, Analizy_Resources.Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian) == DialogResult.No)
                e.Cancel = true;
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Places the value editor at y 30, right of the control before it: the prompt label when
        /// visible, else the generate button for lookup types, else at x 5. The generate button
        /// and, for CheckBox, the editor both get the label width plus 20. Example: a visible label
        /// 100 wide puts the editor at x 120.
        /// </summary>
        private void UpdateEditorLayout(object sender, EventArgs e)
        {
            if (valueEditor != null)
            {
                if (generateButton != null)
                    generateButton.Width = promptLabel.Width + 20;

                if (promptLabel.Visible)
                {
                    valueEditor.Location = new System.Drawing.Point(promptLabel.Size.Width + 20, 30);
                }
                else
                {
                    if (dynamicParameter.ControlType == DynamicParameterControlType.LookupText || dynamicParameter.ControlType == DynamicParameterControlType.LookupNum)
                    {
                        valueEditor.Location = new System.Drawing.Point(generateButton.Width + 20, 30);
                    }
                    else
                        valueEditor.Location = new System.Drawing.Point(5, 30);
                }
                if (dynamicParameter.ControlType == DynamicParameterControlType.CheckBox)
                    valueEditor.Width = promptLabel.Width + 20;
            }
        }

        /// <summary>
        /// Runs before each page switch; SelectedPage is the page being left and e.Page the target,
        /// so assigning e.Page redirects, and assigning the current page keeps the user on it. The
        /// blocks run in order, so a later block can overwrite an e.Page set earlier, and each
        /// return stops all later checks.
        /// </summary>
        private void OnWizardPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // The custom Previous button is enabled once past the welcome page and disabled again
            // when going back from the name page to it.
            if (uxWizardControl1.SelectedPage == welcomeWizardPage1 && e.Direction == Direction.Forward)
            {
                uxPoprzedniaStrona.Enabled = true;
            }
            if (uxWizardControl1.SelectedPage == uxWizardPageNazwa && e.Direction == Direction.Backward)
            {
                uxPoprzedniaStrona.Enabled = false;
            }
            if (uxWizardControl1.SelectedPage == uxWizardPageNazwa && e.Direction == Direction.Forward)
            {
                // An empty name keeps the wizard on the name page and shows MissingParameters.
                if (string.IsNullOrEmpty(uxNazwaParametru.Text))
                {
                    e.Page = uxWizardPageNazwa;
                    this.Context.ViewManager.ShowMessage(OptimaMessageId.MissingParameters);
                    return;
                }

                if (HasForbiddenCharacters(uxNazwaParametru.Text, 0))
                {
                    e.Page = uxWizardPageNazwa;
                    return;
                }

                // When no prompt exists yet, one is taken from OrgName or, if that is empty, the
                // typed name, with & put in front unless the text already holds one. Example: name
                // Kwota and no OrgName gives the prompt &Kwota.
                if (dynamicParameter.Prompt == "")
                {
                    string s = dynamicParameter.OrgName;
                    if (string.IsNullOrEmpty(s)) s = uxNazwaParametru.Text;

                    if (dynamicParameter.Prompt.Contains("&") || s.Contains("&"))
                    {
                        uxPromptParametru.Text = s;
                        dynamicParameter.Prompt = s;
                    }
                    else
                    {
                        uxPromptParametru.Text = "&" + s;
                        dynamicParameter.Prompt = "&" + s;
                    }

                    // The prompt just changed, so the source preview is regenerated to include it.
                    RefreshSource();
                }
            }

            if (uxWizardControl1.SelectedPage == uxWizardPageTekst && e.Direction == Direction.Forward)
            {
                // The prompt page needs a non-empty prompt without forbidden characters, checked
                // with the description message (what = 1).
                if (string.IsNullOrEmpty(uxPromptParametru.Text))
                {
                    this.Context.ViewManager.ShowMessage(OptimaMessageId.EmptyDescription);
                    e.Page = uxWizardPageTekst;
                    return;
                }

                if (HasForbiddenCharacters(uxPromptParametru.Text, 1))
                {
                    e.Page = uxWizardPageTekst;
                    return;
                }

                // With no type chosen, index 0 (TextBox) is preselected so the type page opens
                // with a choice.
                if (uxTypParametruRadio.SelectedIndex == -1)
                {
                    uxTypParametruRadio.SelectedIndex = 0;
                }

                // uxNastepnaStrona is enabled on entering the type page and disabled again when
                // going back from it.
                uxNastepnaStrona.Enabled = true;
            }

            if (uxWizardControl1.SelectedPage == uxWizardPageTyp && e.Direction == Direction.Backward)
            {
                uxNastepnaStrona.Enabled = false;
            }

            // Leaving the initial-value page forward makes the source editor writable and disables
            // uxKoniec.
            if (uxWizardControl1.SelectedPage == uxWizardPageWartoscPoczatkowa)
            {
                if (e.Direction == Direction.Forward)
                {
                    uxZrodloParametru.Properties.ReadOnly = false;
                    uxKoniec.Enabled = false;
                }
            }

            // Going back from the completion page makes the source read-only again and regenerates
            // it from dynamicParameter, which replaces any hand edits, then re-enables uxKoniec.
            if (uxWizardControl1.SelectedPage == completionWizardPage1)
            {
                if (e.Direction == Direction.Backward)
                {
                    uxZrodloParametru.Properties.ReadOnly = true;
                    RefreshSource();
                    uxKoniec.Enabled = true;
                }
            }

            if (uxWizardControl1.SelectedPage == uxWizardPageTyp && e.Direction == Direction.Forward)
            {
                // Maps each uxTypParametruRadio index to its settings page. Indexes 0 and 1 share
                // uxWizardPageUstawieniaText (TextBox, TextBoxM), and index 4 (CheckBox) skips ahead to
                // uxWizardPageUstawieniaWspolne. The index-to-ControlType mapping in OnControlTypeChanged
                // follows the same order, so a reorder must change both places.
                switch (uxTypParametruRadio.SelectedIndex)
                {
                    case 0:
                    case 1:
                        e.Page = this.uxWizardPageUstawieniaText;
                        break;
                    case 2:
                        e.Page = this.uxWizardPageUstawieniaSpin;
                        // The spin type caps the size at 15 in both the control and the parameter;
                        // for example 20 becomes 15, while 15 or less is kept.
                        if (uxRozmiarLiczba.Value > 15)
                        {
                            uxRozmiarLiczba.Value = 15;
                            dynamicParameter.Size = 15;
                        }
                        break;
                    case 3:
                        e.Page = this.uxWizardPageUstawieniaData;
                        break;
                    case 4:
                        e.Page = this.uxWizardPageUstawieniaWspolne;
                        break;
                    case 5:
                        e.Page = this.uxWizardPageUstawieniaOpcje;
                        break;
                    case 6:
                        e.Page = this.uxWizardPageUstawieniaDropDown;
                        break;
                    case 7:
                        e.Page = this.uxWizardPageUstawieniaLookUp;
                        break;
                    case 8:
                        e.Page = this.uxWizardPageUstawieniaCzas;
                        break;
                    case 9:
                        e.Page = this.uxWizardPageUstawieniaDataCzas;
                        break;
                }
            }

            // The type-specific pages are alternatives rather than a sequence, so linear order is
            // bypassed here. From any of them, Back returns to the type choice and Next goes
            // straight to uxWizardPageUstawieniaWspolne. The test uses SelectedPage, the page being left, so the
            // e.Page set by the switch above does not trigger it.
            if (!(uxWizardControl1.SelectedPage != uxWizardPageUstawieniaText && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaSpin && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaData && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaOpcje && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaDropDown && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaLookUp && uxWizardControl1.SelectedPage != uxWizardPageUstawieniaCzas) || uxWizardControl1.SelectedPage == uxWizardPageUstawieniaDataCzas)
            {
                if (e.Direction == Direction.Backward)
                {
                    e.Page = uxWizardPageTyp;
                }
                if (e.Direction == Direction.Forward)
                {
                    e.Page = uxWizardPageUstawieniaWspolne;
                }
            }

            // Back from uxWizardPageUstawieniaWspolne must return to the page that matches the chosen type. Index 4
            // (CheckBox) has no page of its own, so it goes back to the type choice.
            if (uxWizardControl1.SelectedPage == uxWizardPageUstawieniaWspolne && e.Direction == Direction.Backward)
            {
                if (uxTypParametruRadio.SelectedIndex == 4)
                    e.Page = this.uxWizardPageTyp;
                if (uxTypParametruRadio.SelectedIndex == 0 || uxTypParametruRadio.SelectedIndex == 1)
                    e.Page = this.uxWizardPageUstawieniaText;
                if (uxTypParametruRadio.SelectedIndex == 2)
                    e.Page = this.uxWizardPageUstawieniaSpin;
                if (uxTypParametruRadio.SelectedIndex == 3)
                    e.Page = this.uxWizardPageUstawieniaData;
                if (uxTypParametruRadio.SelectedIndex == 5)
                    e.Page = this.uxWizardPageUstawieniaOpcje;
                if (uxTypParametruRadio.SelectedIndex == 6)
                    e.Page = this.uxWizardPageUstawieniaDropDown;
                if (uxTypParametruRadio.SelectedIndex == 7)
                    e.Page = this.uxWizardPageUstawieniaLookUp;
                if (uxTypParametruRadio.SelectedIndex == 8)
                    e.Page = this.uxWizardPageUstawieniaCzas;
                if (uxTypParametruRadio.SelectedIndex == 9)
                    e.Page = this.uxWizardPageUstawieniaDataCzas;
            }
        }

        private void OnCommandButtonClick(object sender, WizardCommandButtonClickEventArgs e)
        {
        }

        /// <summary>
        /// Moves the wizard one page back; this button's Enabled state is set in
        /// OnWizardPageChanging.
        /// </summary>
        private void OnPreviousClick(object sender, EventArgs e)
        {
            this.uxWizardControl1.SetPreviousPage();
        }

        /// <summary>
        /// Moves the wizard one page forward; this button's Enabled state is set in
        /// OnWizardPageChanging.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            this.uxWizardControl1.SetNextPage();
        }

        /// <summary>
        /// The text built by MakeSource becomes both emptyText and the editor text, overwriting
        /// anything typed into uxZrodloParametru.
        /// </summary>
        private void RefreshSource()
        {
            this.emptyText = dynamicParameter.MakeSource();
            this.uxZrodloParametru.Text = this.emptyText;
        }

        private void OnSourceRefresh(object sender, EventArgs e)
        {
            RefreshSource();
        }

        /// <summary>
        /// The index order here matches the switch in OnWizardPageChanging and
        /// SyncControlTypeSelection. Index -1 means no choice: it blocks Next only while the type
        /// page is shown and skips the refresh at the end.
        /// </summary>
        private void OnControlTypeChanged(object sender, EventArgs e)
        {
            switch (this.uxTypParametruRadio.SelectedIndex)
            {
                case -1:
                    if (uxWizardControl1.SelectedPage == uxWizardPageTyp)
                        uxWizardPageTyp.AllowNext = false;
                    break;
                case 0:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.TextBox;
                    break;
                case 1:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.TextBoxM;
                    break;
                case 2:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.Spin;
                    break;
                case 3:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.Date;
                    // An unset value (default DateTime) is replaced with the current time so the
                    // editor starts from a usable date; the Time and DateTime cases below do the
                    // same.
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
                case 4:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.CheckBox;
                    break;
                case 5:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.Option;
                    break;
                case 6:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.DropDown;
                    uxSQLDropDown.Text = this.dynamicParameter.SQLQuery;
                    // An empty query is replaced with a one-row default and stored back, so the
                    // parsing below always has a query.
                    if (string.IsNullOrEmpty(uxSQLDropDown.Text))
                    {
                        uxSQLDropDown.Text = "SELECT ID = 1, Kod = ''";
                        this.dynamicParameter.SQLQuery = this.uxSQLDropDown.Text;
                    }
                    // The source is regenerated and parsed again so the dropdown items come from
                    // the parsed source; any exception is shown as an error message, and the
                    // control type change stays in place.
                    try
                    {
                        dynamicParameter.Source = dynamicParameter.MakeSource();
                        dynamicParameter.ParseSource();
                        BindDropDownItems();
                    }
                    catch (Exception ex)
                    {
                        Context.ViewManager.ShowMessage(MessageType.Error, ex.Message);
                    }

                    break;
                case 7:
                    // A lookup whose ProcDll is *COM* counts as a COM import; this also chooses
                    // the list kind preselected below.
                    bool comImport = (dynamicParameter.Lookup != null) && (dynamicParameter.Lookup.ProcDll == "*COM*");

                    this.dynamicParameter.ControlType = DynamicParameterControlType.LookupText;
                    // A GENERICLOOKUP lookup, compared without regard to case, fills the
                    // generic-list controls: ProcDll goes to the SQL box and Param1 to the title,
                    // and Param2 and Param3 become checkboxes where any value other than "0" means
                    // checked.
                    if (dynamicParameter.Lookup != null && dynamicParameter.Lookup.ProcName.ToUpper() == "GENERICLOOKUP")
                    {
                        uxListaGenerycznaTekstSQL.Text = dynamicParameter.Lookup.ProcDll;
                        uxListaGenerycznaTytulTekst.Text = dynamicParameter.Lookup.Param1;
                        uxListaGenerycznaCheckKonfiguracyjna.Checked = dynamicParameter.Lookup.Param2 != "0";
                        uxListaGenerycznaCheckUkryjKol.Checked = dynamicParameter.Lookup.Param3 != "0";
                    }
                    else if (comImport)
                    {
                        // For a COM lookup, ProcName goes to the clsid box and Param1 to Param3 to
                        // the three parameter boxes.
                        uxListaCOMclsidTekst.Text = dynamicParameter.Lookup.ProcName;
                        uxListaCOMParametr1Tekst.Text = dynamicParameter.Lookup.Param1;
                        uxListaCOMParametr2Tekst.Text = dynamicParameter.Lookup.Param2;
                        uxListaCOMParametr3Tekst.Text = dynamicParameter.Lookup.Param3;
                    }

                    // With no list kind selected, index 1 is picked for a COM import and 0
                    // otherwise, before the lookup is rebuilt from the controls.
                    if (this.uxListaLookUp.SelectedIndex == -1)
                        this.uxListaLookUp.SelectedIndex = comImport ? 1 : 0;

                    BuildLookupFromSelection(null, null);

                    break;
                case 8:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.Time;
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
                case 9:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.DateTime;
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
            }
            // Only a real selection regenerates the source and rebuilds the value editor for the
            // new type.
            if (this.uxTypParametruRadio.SelectedIndex >= 0)
            {
                RefreshSource();
                BuildEditor(dynamicParameter);
            }
        }

        /// <summary>
        /// Reverse of the mapping in OnControlTypeChanged; the reset to -1 first leaves nothing
        /// selected for a type not listed. Both LookupText and LookupNum map to index 7, while
        /// choosing index 7 always sets LookupText.
        /// </summary>
        private void SyncControlTypeSelection()
        {
            uxTypParametruRadio.SelectedIndex = -1;
            switch (dynamicParameter.ControlType)
            {
                case DynamicParameterControlType.TextBox:
                    this.uxTypParametruRadio.SelectedIndex = 0;
                    break;
                case DynamicParameterControlType.TextBoxM:
                    this.uxTypParametruRadio.SelectedIndex = 1;
                    break;
                case DynamicParameterControlType.Spin:
                    this.uxTypParametruRadio.SelectedIndex = 2;
                    break;
                case DynamicParameterControlType.Date:
                    this.uxTypParametruRadio.SelectedIndex = 3;
                    break;
                case DynamicParameterControlType.CheckBox:
                    this.uxTypParametruRadio.SelectedIndex = 4;
                    break;
                case DynamicParameterControlType.Option:
                    this.uxTypParametruRadio.SelectedIndex = 5;
                    break;
                case DynamicParameterControlType.DropDown:
                    this.uxTypParametruRadio.SelectedIndex = 6;
                    break;
                case DynamicParameterControlType.LookupText:
                case DynamicParameterControlType.LookupNum:
                    this.uxTypParametruRadio.SelectedIndex = 7;
                    break;
                case DynamicParameterControlType.Time:
                    this.uxTypParametruRadio.SelectedIndex = 8;
                    break;
                case DynamicParameterControlType.DateTime:
                    this.uxTypParametruRadio.SelectedIndex = 9;
                    break;
            }
        }

        /// <summary>
        /// The clicked button's Tag holds the text box to edit, stored in activeTextBox so
        /// OnExpressionSaved knows which box to update. The builder gets the box text and its
        /// current selection, and the selection the view reports is applied back to the box before
        /// the modal dialog opens.
        /// </summary>
        private void OnOpenExpressionBuilder(object sender, EventArgs e)
        {
            activeTextBox = (sender as OpButton).Tag as OpTextBox;

            KreatorWyrazenView view = new KreatorWyrazenView(Context, this.dynamicVariables, contextObjects, true, analysisText);
            view.ZaznaczonyTekst(activeTextBox.Text, activeTextBox.SelectionStart, activeTextBox.SelectionLength);
            activeTextBox.SelectionStart = view.PoczatekZaznaczenia;
            activeTextBox.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(OnExpressionSaved);
            Context.ViewManager.ShowModal(this, view);
        }

        /// <summary>
        /// Replaces the whole text of the remembered box with the built expression, then
        /// regenerates the source so the preview reflects it.
        /// </summary>
        private void OnExpressionSaved(object sender, EventArgs e)
        {
            string temptext = (sender as KreatorWyrazenView).Wyrazenie;
            this.activeTextBox.Text = temptext;
            RefreshSource();
        }
    }
}
