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
        /// Handlers are kept in lastEventHandler, which the finish paths invoke before closing.
        /// </summary>
        public event EventHandler Saved
        {
            add { lastEventHandler += value; }
            remove { lastEventHandler -= value; }
        }

        public int PoczatekZaznaczenia
        {
            get
            {
                return this.cursorPosition;
            }
        }

        public int KoniecZaznaczenia
        {
            get
            {
                return this.endPosition;
            }
        }

        /// <summary>
        /// This holds the last generated or finished definition text.
        /// </summary>
        public string ParametrDyn
        {
            get { return emptyText; }
            set { emptyText = value; }
        }

        private void OnHiddenCheckedChanged(object sender, EventArgs e)
        {
            if (checkBox.Checked)
            {
                hideExpressionTextBox.Visible = true;
                hideButton.Visible = true;
                hideLabel.Visible = true;
                dynamicParameter.Hidden = true;
            }
            else
            {
                hideExpressionTextBox.Visible = false;
                hideButton.Visible = false;
                hideLabel.Visible = false;
                // Unchecking also clears the hide expression, so a hidden-state expression is not
                // left behind once the option is turned off.
                hideExpressionTextBox.Text = "";
                dynamicParameter.Hidden = false;
            }
        }

        private void OnNameTextChanged(object sender, EventArgs e)
        {
            // The source is regenerated on every keystroke so the definition text follows the
            // name.
            dynamicParameter.Name = nameTextBox.Text;
            OnSourceRefresh(sender, e);
        }

        /// <summary>
        /// what selects the message: 0 is for the name, 1 is for the prompt text. The offending
        /// characters are listed in the order they are tested. For example, "a|b:c" reports ": | ".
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
        /// The completion text, which may be hand-edited on the last step, becomes the saved source
        /// before Saved handlers run and the form closes.
        /// </summary>
        private void CompleteWizard(object sender, CancelEventArgs e)
        {
            hasChanges = true;
            this.emptyText = completionTextArea.Text;
            dynamicParameter.Source = emptyText;
            lastEventHandler(this, new EventArgs());
            this.Close();
        }

        private void OnFinishButtonClick(object sender, WizardButtonClickEventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            CompleteWizard(sender, args);
        }

        private void OnCompletePageFinish(object sender, EventArgs e)
        {
            hasChanges = true;
            this.emptyText = completionTextArea.Text;
            dynamicParameter.Source = emptyText;
            lastEventHandler(this, new EventArgs());
            this.Close();
        }

        private void OnCancelled(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Both finish paths set hasChanges before closing, so closing after a save skips the
        /// question. Cancel and the close box ask only when AskBeforeClose is set. Answering No
        /// cancels the close.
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

        private void UpdateEditorLayout(object sender, EventArgs e)
        {
            if (valueEditor != null)
            {
                if (generateButton != null)
                    generateButton.Width = promptLabel.Width + 20;

                // The editor sits 20 px to the right of the prompt label, at y 30. Without a
                // label, a lookup editor is placed after the generate button and any other editor
                // at x 5.
                if (promptLabel.Visible)
                {
                    valueEditor.Location = new System.Drawing.Point(promptLabel.Size.Width + 20, 30);
                }
                else
                {
                    if (dynamicParameter.ControlType == DynamicParameterControlType.LookupEdit)
                    {
                        valueEditor.Location = new System.Drawing.Point(generateButton.Width + 20, 30);
                    }
                    else
                        valueEditor.Location = new System.Drawing.Point(5, 30);
                }
                if (dynamicParameter.ControlType == DynamicParameterControlType.BooleanChoice)
                    valueEditor.Width = promptLabel.Width + 20;
            }
        }

        private void OnWizardPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (uxWizardControl1.SelectedPage == welcomePage && e.Direction == Direction.Forward)
            {
                backButton.Enabled = true;
            }
            if (uxWizardControl1.SelectedPage == namePage && e.Direction == Direction.Backward)
            {
                backButton.Enabled = false;
            }
            if (uxWizardControl1.SelectedPage == namePage && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(nameTextBox.Text))
                {
                    // Pointing e.Page at the current page keeps the wizard on the name step.
                    e.Page = namePage;
                    this.Context.ViewManager.ShowMessage(OptimaMessageId.MissingParameters);
                    return;
                }

                if (HasForbiddenCharacters(nameTextBox.Text, 0))
                {
                    e.Page = namePage;
                    return;
                }

                // A default prompt is filled in only while the prompt is still empty. It comes
                // from OrgName, or from the typed name when OrgName is empty. An "&" is put in
                // front unless the text already contains one, so "Okres" becomes "&Okres".
                if (dynamicParameter.Prompt == "")
                {
                    string s = dynamicParameter.OrgName;
                    if (string.IsNullOrEmpty(s)) s = nameTextBox.Text;

                    if (dynamicParameter.Prompt.Contains("&") || s.Contains("&"))
                    {
                        previewTextBox.Text = s;
                        dynamicParameter.Prompt = s;
                    }
                    else
                    {
                        previewTextBox.Text = "&" + s;
                        dynamicParameter.Prompt = "&" + s;
                    }

                    RefreshSource();
                }
            }

            if (uxWizardControl1.SelectedPage == promptPage && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(previewTextBox.Text))
                {
                    this.Context.ViewManager.ShowMessage(OptimaMessageId.EmptyDescription);
                    e.Page = promptPage;
                    return;
                }

                if (HasForbiddenCharacters(previewTextBox.Text, 1))
                {
                    e.Page = promptPage;
                    return;
                }

                // If no type is chosen yet, the first one (index 0) is selected so the next step
                // always has a selection.
                if (typeRadioGroup.SelectedIndex == -1)
                {
                    typeRadioGroup.SelectedIndex = 0;
                }

                nextButton.Enabled = true;
            }

            if (uxWizardControl1.SelectedPage == optionsPage2 && e.Direction == Direction.Backward)
            {
                nextButton.Enabled = false;
            }

            if (uxWizardControl1.SelectedPage == lastPage)
            {
                if (e.Direction == Direction.Forward)
                {
                    // The completion text can be edited only on the last step. Clear is disabled
                    // there so it cannot wipe those edits.
                    completionTextArea.Properties.ReadOnly = false;
                    clearButton.Enabled = false;
                }
            }

            if (uxWizardControl1.SelectedPage == completionPage)
            {
                // Going back from the completion page regenerates the source from the parameter,
                // which discards any hand edits made to the completion text. It also makes the
                // text read-only again.
                if (e.Direction == Direction.Backward)
                {
                    completionTextArea.Properties.ReadOnly = true;
                    RefreshSource();
                    clearButton.Enabled = true;
                }
            }

            if (uxWizardControl1.SelectedPage == optionsPage2 && e.Direction == Direction.Forward)
            {
                // Maps each typeRadioGroup index to its settings page. Indexes 0 and 1 share
                // quantityPage, and index 4 skips ahead to branchPage. This mapping differs from
                // the index-to-ControlType mapping in OnControlTypeChanged, so a reorder must
                // change both places.
                switch (typeRadioGroup.SelectedIndex)
                {
                    case 0:
                    case 1:
                        e.Page = this.quantityPage;
                        break;
                    case 2:
                        e.Page = this.sizePage;
                        // Entering the text-size page caps the size at 15, in both the spinner and
                        // the parameter. For example, 40 becomes 15, while 10 is left alone.
                        if (sizeSpin.Value > 15)
                        {
                            sizeSpin.Value = 15;
                            dynamicParameter.Size = 15;
                        }
                        break;
                    case 3:
                        e.Page = this.datePage;
                        break;
                    case 4:
                        e.Page = this.branchPage;
                        break;
                    case 5:
                        e.Page = this.checkPage;
                        break;
                    case 6:
                        e.Page = this.notePage;
                        break;
                    case 7:
                        e.Page = this.lookupPage;
                        break;
                    case 8:
                        e.Page = this.comboPage;
                        break;
                    case 9:
                        e.Page = this.optionsPage;
                        break;
                }
            }

            // The type-specific pages are alternatives rather than a sequence, so linear order is
            // bypassed here. From any of them, Back returns to the type choice and Next goes
            // straight to branchPage. The test uses SelectedPage, the page being left, so the
            // e.Page set by the switch above does not trigger it.
            if (!(uxWizardControl1.SelectedPage != quantityPage && uxWizardControl1.SelectedPage != sizePage && uxWizardControl1.SelectedPage != datePage && uxWizardControl1.SelectedPage != checkPage && uxWizardControl1.SelectedPage != notePage && uxWizardControl1.SelectedPage != lookupPage && uxWizardControl1.SelectedPage != comboPage) || uxWizardControl1.SelectedPage == optionsPage)
            {
                if (e.Direction == Direction.Backward)
                {
                    e.Page = optionsPage2;
                }
                if (e.Direction == Direction.Forward)
                {
                    e.Page = branchPage;
                }
            }

            // Back from branchPage must return to the page that matches the chosen type. Index 4
            // (BooleanChoice) has no page of its own, so it goes back to the type choice.
            if (uxWizardControl1.SelectedPage == branchPage && e.Direction == Direction.Backward)
            {
                if (typeRadioGroup.SelectedIndex == 4)
                    e.Page = this.optionsPage2;
                if (typeRadioGroup.SelectedIndex == 0 || typeRadioGroup.SelectedIndex == 1)
                    e.Page = this.quantityPage;
                if (typeRadioGroup.SelectedIndex == 2)
                    e.Page = this.sizePage;
                if (typeRadioGroup.SelectedIndex == 3)
                    e.Page = this.datePage;
                if (typeRadioGroup.SelectedIndex == 5)
                    e.Page = this.checkPage;
                if (typeRadioGroup.SelectedIndex == 6)
                    e.Page = this.notePage;
                if (typeRadioGroup.SelectedIndex == 7)
                    e.Page = this.lookupPage;
                if (typeRadioGroup.SelectedIndex == 8)
                    e.Page = this.comboPage;
                if (typeRadioGroup.SelectedIndex == 9)
                    e.Page = this.optionsPage;
            }
        }

        private void OnCommandButtonClick(object sender, WizardCommandButtonClickEventArgs e)
        {
        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            this.uxWizardControl1.SetPreviousPage();
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            this.uxWizardControl1.SetNextPage();
        }

        private void RefreshSource()
        {
            this.emptyText = dynamicParameter.MakeSource();
            this.completionTextArea.Text = this.emptyText;
        }

        private void OnSourceRefresh(object sender, EventArgs e)
        {
            RefreshSource();
        }

        private void OnControlTypeChanged(object sender, EventArgs e)
        {
            switch (this.typeRadioGroup.SelectedIndex)
            {
                // -1 is the cleared state. Next is blocked only while the type page is shown, and
                // the source and editor are not rebuilt.
                case -1:
                    if (uxWizardControl1.SelectedPage == optionsPage2)
                        optionsPage2.AllowNext = false;
                    break;
                case 0:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.NumberValue;
                    break;
                case 1:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.DecimalValue;
                    break;
                case 2:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.StringValue;
                    break;
                case 3:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.DateValue;
                    // A DateTime still at its default value is treated as unset and replaced with
                    // the current time. The same rule applies to cases 8 and 9.
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
                case 4:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.BooleanChoice;
                    break;
                case 5:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.ListOfValues;
                    break;
                case 6:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.SQLValue;
                    noteTextArea.Text = this.dynamicParameter.SQLQuery;
                    if (string.IsNullOrEmpty(noteTextArea.Text))
                    {
                        // An empty query gets a minimal two-column query, which is also stored in
                        // the parameter so the generated source includes it.
                        noteTextArea.Text = "SELECT ID = 1, Kod = ''";
                        this.dynamicParameter.SQLQuery = this.noteTextArea.Text;
                    }
                    // The source is regenerated and parsed back so the drop-down items follow the
                    // current query. A failure is only shown to the user, and the source and
                    // editor are still rebuilt after the switch.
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
                    // This is read before ControlType changes. ProcDll "*COM*" marks a COM lookup,
                    // which fills the COM fields and selects lookup option 1 by default.
                    bool comImport = (dynamicParameter.Lookup != null) && (dynamicParameter.Lookup.ProcDll == "*COM*");

                    this.dynamicParameter.ControlType = DynamicParameterControlType.LookupEdit;
                    // The name is compared in upper case, so any casing of GenericLookup matches.
                    // Param2 and Param3 count as checked for any value other than "0".
                    if (dynamicParameter.Lookup != null && dynamicParameter.Lookup.ProcName.ToUpper() == "GENERICLOOKUP")
                    {
                        lookupProcDllBox.Text = dynamicParameter.Lookup.ProcDll;
                        commentTextBox.Text = dynamicParameter.Lookup.Param1;
                        lookupParam2Check.Checked = dynamicParameter.Lookup.Param2 != "0";
                        lookupParam3Check.Checked = dynamicParameter.Lookup.Param3 != "0";
                    }
                    else if (comImport)
                    {
                        comProcNameBox.Text = dynamicParameter.Lookup.ProcName;
                        comParam1Box.Text = dynamicParameter.Lookup.Param1;
                        comParam2Box.Text = dynamicParameter.Lookup.Param2;
                        comParam3Box.Text = dynamicParameter.Lookup.Param3;
                    }

                    // A default lookup kind is chosen only when none is selected yet, so a choice
                    // the user made earlier is kept.
                    if (this.lookUpEdit1.SelectedIndex == -1)
                        this.lookUpEdit1.SelectedIndex = comImport ? 1 : 0;

                    BuildLookupFromSelection(null, null);

                    break;
                case 8:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.DateTimeValue;
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
                case 9:
                    this.dynamicParameter.ControlType = DynamicParameterControlType.TimeValue;
                    if (this.dynamicParameter.DateTimeValue == new DateTime())
                    {
                        this.dynamicParameter.DateTimeValue = DateTime.Now;
                    }
                    break;
            }
            if (this.typeRadioGroup.SelectedIndex >= 0)
            {
                RefreshSource();
                BuildEditor(dynamicParameter);
            }
        }

        private void SyncControlTypeSelection()
        {
            // Resetting to -1 first makes the assignment below always a change of value, even when
            // the group already held that index. A ControlType with no matching case leaves the
            // index at -1.
            typeRadioGroup.SelectedIndex = -1;
            switch (dynamicParameter.ControlType)
            {
                case DynamicParameterControlType.NumberValue:
                    this.typeRadioGroup.SelectedIndex = 0;
                    break;
                case DynamicParameterControlType.DecimalValue:
                    this.typeRadioGroup.SelectedIndex = 1;
                    break;
                case DynamicParameterControlType.StringValue:
                    this.typeRadioGroup.SelectedIndex = 2;
                    break;
                case DynamicParameterControlType.DateValue:
                    this.typeRadioGroup.SelectedIndex = 3;
                    break;
                case DynamicParameterControlType.BooleanChoice:
                    this.typeRadioGroup.SelectedIndex = 4;
                    break;
                case DynamicParameterControlType.ListOfValues:
                    this.typeRadioGroup.SelectedIndex = 5;
                    break;
                case DynamicParameterControlType.SQLValue:
                    this.typeRadioGroup.SelectedIndex = 6;
                    break;
                case DynamicParameterControlType.LookupEdit:
                    this.typeRadioGroup.SelectedIndex = 7;
                    break;
                case DynamicParameterControlType.DateTimeValue:
                    this.typeRadioGroup.SelectedIndex = 8;
                    break;
                case DynamicParameterControlType.TimeValue:
                    this.typeRadioGroup.SelectedIndex = 9;
                    break;
            }
        }

        private void OnOpenExpressionBuilder(object sender, EventArgs e)
        {
            // The button's Tag holds the text box that the built expression is written back to.
            activeTextBox = (sender as OpButton).Tag as OpTextBox;

            KreatorWyrazenView view = new KreatorWyrazenView(Context, this.dynamicVariables, contextObjects, true, analysisText);
            view.ZaznaczonyTekst(activeTextBox.Text, activeTextBox.SelectionStart, activeTextBox.SelectionLength);
            // The builder may adjust the selection, so its start and length are copied back to the
            // text box.
            activeTextBox.SelectionStart = view.PoczatekZaznaczenia;
            activeTextBox.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(OnExpressionSaved);
            Context.ViewManager.ShowModal(this, view);
        }

        private void OnExpressionSaved(object sender, EventArgs e)
        {
            string temptext = (sender as KreatorWyrazenView).Wyrazenie;
            // The whole text is replaced by the built expression, and the source is then
            // regenerated to include it.
            this.activeTextBox.Text = temptext;
            RefreshSource();
        }
    }
}
