/*
 * Controls editing of a printout definition form. UpdateEditability sets which fields, buttons and
 * context menu items accept input, based on the edit mode, supervisor rights and whether the
 * printout is standard. The password dialog calls it again once a correct password unlocks the
 * form. Context menus on text areas open wizards that insert dynamic parameter, variable and text
 * references: each wizard gets the current text and selection, may change the selection before it
 * opens, and its result is written back after it is saved or closed. A find feature searches the
 * definition text forwards or backwards, sharing search text, direction and case fields between
 * the find dialog, the find-next item and Szukaj.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Analizy;
using DevExpress.XtraEditors;
using Optima.Common.Logic.Wydruki;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Wydruki
{
  public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
  {
    #region Inicjalizacja

    /// <summary>
    /// Handles three cases. Preview locks every control listed in the else branch. A non-supervisor
    /// on a standard printout gets the definition controls locked, while the controls set after the
    /// inner if/else are unlocked. Anyone else gets both groups unlocked. Controls a branch does
    /// not name keep their state, for example radioGroupOne and radioGroupThree when Definicja is
    /// not empty, or unlockButton, uxKopiaElektroniczna and uxPodpisCyfrowy outside preview.
    /// Because it ends by clearing isLocked, it also serves as the unlock step.
    /// </summary>
    private void UpdateEditability()
    {
      if (EditMode != EditMode.Preview)
      {
        if (!isSupervisor && printout.Standardowy)
        {
          nameTextBox.Properties.ReadOnly = true;
          radioGroupOne.Enabled = false;
          radioGroupThree.Enabled = false;
          radioGroupTwo.Enabled = false;
          radioGroupFour.Enabled = false;
          optionCheckBoxOne.Properties.ReadOnly = true;
          definitionTextArea.Properties.ReadOnly = true;
          checkBoxSix.Properties.ReadOnly = true;
          checkBoxFive.Properties.ReadOnly = true;
          buttonFive.Enabled = false;
          buttonFour.Enabled = false;
          buttonThree.Enabled = false;
          textAreaThree.Properties.ReadOnly = true;
          buttonTwo.Enabled = false;
          textAreaTwo.Properties.ReadOnly = true;
          textBoxTwo.Properties.ReadOnly = true;
          textBoxThree.Properties.ReadOnly = true;
          uxOdswiezDanePoWykonaniu.Properties.ReadOnly = true;
        }
        else
        {
          nameTextBox.Properties.ReadOnly = false;
          // Radio group one is unlocked only while Definicja is empty. radioGroupThree follows it
          // and is enabled only when radioGroupOne has index 2 selected.
          if (printout.Definicja == "")
          {
            radioGroupOne.Enabled = true;
            radioGroupThree.Enabled = radioGroupOne.SelectedIndex == 2;
          }
          radioGroupTwo.Enabled = true;
          radioGroupFour.Enabled = true;
          optionCheckBoxOne.Properties.ReadOnly = false;
          // For Crystal, sPrint and Deklaracje the definition text is not unlocked here and keeps
          // its previous ReadOnly state.
          if (printout.Typ != TypWydruku.Crystal && printout.Typ != TypWydruku.sPrint && printout.Typ != TypWydruku.Deklaracje)
            definitionTextArea.Properties.ReadOnly = false;
          checkBoxSix.Properties.ReadOnly = false;
          checkBoxFive.Properties.ReadOnly = false;
          // sPrint needs CheckSprintInstalled to be true, and Deklaracje never enables this button.
          buttonFour.Enabled = (printout.Typ != TypWydruku.sPrint || CheckSprintInstalled()) && printout.Typ != TypWydruku.Deklaracje;
          buttonFive.Enabled = true;
          buttonThree.Enabled = true;
          textAreaThree.Properties.ReadOnly = false;
          buttonTwo.Enabled = true;
          textAreaTwo.Properties.ReadOnly = false;
          textBoxTwo.Properties.ReadOnly = false;
          textBoxThree.Properties.ReadOnly = false;
          uxOdswiezDanePoWykonaniu.Properties.ReadOnly = false;
        }

        // These controls are unlocked in every non-preview case, whether or not the definition
        // controls above were locked.
        buttonSix.Enabled = true;
        checkBoxSeven.Properties.ReadOnly = false;
        dropDownTwo.Properties.ReadOnly = false;
        numericSpinTwo.Properties.ReadOnly = false;
        numericSpinOne.Properties.ReadOnly = false;
        checkBoxEight.Properties.ReadOnly = false;
        optionCheckBoxTwo.Properties.ReadOnly = false;
        numericSpinThree.Properties.ReadOnly = false;
        uxWzorzecNazwyPlikuWynikowego.Properties.ReadOnly = false;
        checkBoxNine.Properties.ReadOnly = false;
        dropDownThree.Properties.ReadOnly = false;
        dropDownFour.Properties.ReadOnly = false;
        dropDownOne.Properties.ReadOnly = false;
        checkBoxThree.Properties.ReadOnly = false;
        checkBoxFour.Properties.ReadOnly = false;
        textAreaFour.Properties.ReadOnly = false;
        checkBoxTen.Properties.ReadOnly = false;
        // dropDownFive stays read-only unless checkBoxTen is checked, judged by checkBoxTen's
        // state at the time of this call.
        dropDownFive.Properties.ReadOnly = !checkBoxTen.Checked;
        uxSaveButton.Enabled = true;
        // Re-enables the insert items of the definition menu but skips the two find items, whose
        // state is left to BuildDynamicParameterContextMenu and Szukaj.
        foreach (MenuItem m in definitionTextArea.ContextMenu.MenuItems)
        {
          if (m != definitionTextArea.ContextMenu.MenuItems["znajdzNastepny"] && m != definitionTextArea.ContextMenu.MenuItems["znajdz"])
            m.Enabled = true;
        }
        foreach (MenuItem m in textAreaThree.ContextMenu.MenuItems)
        {
          m.Enabled = true;
        }
        foreach (MenuItem m in textAreaFour.ContextMenu.MenuItems)
        {
          m.Enabled = true;
        }
      }
      else
      {
        // Preview locks every editable control, including unlockButton, uxKopiaElektroniczna,
        // uxPodpisCyfrowy and the save button, and leaves the context menu items as they were.
        nameTextBox.Properties.ReadOnly = true;
        radioGroupOne.Enabled = false;
        radioGroupThree.Enabled = false;
        radioGroupTwo.Enabled = false;
        radioGroupFour.Enabled = false;
        optionCheckBoxOne.Properties.ReadOnly = true;
        definitionTextArea.Properties.ReadOnly = true;
        checkBoxSix.Properties.ReadOnly = true;
        checkBoxFive.Properties.ReadOnly = true;
        buttonFive.Enabled = false;
        buttonFour.Enabled = false;
        buttonThree.Enabled = false;
        textAreaThree.Properties.ReadOnly = true;
        buttonTwo.Enabled = false;
        textAreaTwo.Properties.ReadOnly = true;
        textBoxTwo.Properties.ReadOnly = true;
        textBoxThree.Properties.ReadOnly = true;
        uxOdswiezDanePoWykonaniu.Properties.ReadOnly = true;
        buttonSix.Enabled = false;
        checkBoxSeven.Properties.ReadOnly = true;
        dropDownTwo.Properties.ReadOnly = true;
        numericSpinTwo.Properties.ReadOnly = true;
        numericSpinOne.Properties.ReadOnly = true;
        checkBoxEight.Properties.ReadOnly = true;
        optionCheckBoxTwo.Properties.ReadOnly = true;
        numericSpinThree.Properties.ReadOnly = true;
        uxWzorzecNazwyPlikuWynikowego.Properties.ReadOnly = true;
        checkBoxNine.Properties.ReadOnly = true;
        dropDownThree.Properties.ReadOnly = true;
        dropDownFour.Properties.ReadOnly = true;
        dropDownOne.Properties.ReadOnly = true;
        uxKopiaElektroniczna.ReadOnly = true;
        uxPodpisCyfrowy.ReadOnly = true;
        checkBoxThree.Properties.ReadOnly = true;
        checkBoxFour.Properties.ReadOnly = true;
        textAreaFour.Properties.ReadOnly = true;
        checkBoxTen.Properties.ReadOnly = true;
        dropDownFive.Properties.ReadOnly = true;
        unlockButton.Enabled = false;
        uxSaveButton.Enabled = false;
      }
      // allowEdit records buttonTwo's state before UpdatePasswordButtonState narrows it by
      // printout type. It is false in preview and for a locked standard printout.
      allowEdit = buttonTwo.Enabled;
      UpdatePasswordButtonState();
      // With isLocked cleared, a later password dialog saves the entered password instead of
      // checking it, because OnPasswordDialogClosed branches on this flag.
      isLocked = false;
      unlockButton.ToolTip = Wydruki_Resources.Ustaw_hasło_do_wydruku;
      uxStatusMessageProvider.SetStatusMessage(unlockButton, ParametryDynamiczne_Resources.Ustaw_hasło_dla_wydruku);
    }

    /// <summary>
    /// buttonTwo needs allowEdit, and for sPrint also a true CheckSprintInstalled; Deklaracje
    /// printouts never enable it. Example: an editable sPrint printout with CheckSprintInstalled
    /// false leaves it disabled.
    /// </summary>
    private void UpdatePasswordButtonState()
    {
      buttonTwo.Enabled = allowEdit && (printout.Typ != TypWydruku.sPrint || CheckSprintInstalled()) && printout.Typ != TypWydruku.Deklaracje;

    }

    /// <summary>
    /// Passes isLocked and the stored Haslo to the dialog; OnPasswordDialogClosed, registered
    /// through SavedFilter.OnSavedAndClosed, branches on the same isLocked value.
    /// </summary>
    private void OnPasswordButtonClick(object sender, EventArgs e)
    {
      var frm = new ZabezpieczenieEdycjiAnalizyView(Context, ProcedureId.ZabezpieczenieEdycjiWydruku);
      frm.Init(isLocked, printout.Haslo);
      frm.Saved += SavedFilter.OnSavedAndClosed(OnPasswordDialogClosed);
      Context.ViewManager.ShowModal(this, frm);
    }

    /// <summary>
    /// When locked, the entered password is checked against Haslo and Haslo_Chk. On success
    /// UpdateEditability unlocks the form, and if Haslo_Chk is null or empty the entered password
    /// is also saved and the form marked dirty. A wrong password changes nothing here. When not
    /// locked, the entered password is saved directly and the form marked dirty.
    /// </summary>
    private void OnPasswordDialogClosed(object sender, EventArgs e)
    {
      ZabezpieczenieEdycjiAnalizyView frm = sender as ZabezpieczenieEdycjiAnalizyView;
      if (isLocked)
      {
        if (presenter.SprawdzHaslo(printout.Haslo, printout.Haslo_Chk, frm.Haslo))
        {
          UpdateEditability();
          if ((printout.Haslo_Chk == "" || printout.Haslo_Chk == null))
          {
            presenter.ZapiszHaslo(frm.Haslo);
            ChangeTracker.MakeDirty();
          }
        }
      }
      else
      {
        presenter.ZapiszHaslo(frm.Haslo);
        ChangeTracker.MakeDirty();
      }
    }

    //nazwa: BuildDynamicParameterContextMenu
    //opis: Funkcja odpowiedzialna za pokazywanie dodatkowych opcji dla parametrow dynamicznych widocznych dla przegladarki
    private void BuildDynamicParameterContextMenu(OpTextArea TE, bool CzyDeklaracja)
    {
      // A new menu replaces any previous one on TE, so calling this again rebuilds it from
      // scratch. CzyDeklaracja true gives the short menu: declaration wizard, three templates and
      // import of missing declarations. False adds references, expressions, functions, text
      // variables and the find pair instead of the import item.
      ContextMenu cont = new ContextMenu();

      TE.ContextMenu = cont;
      MenuItem et = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_parametru_dynamicznego);
      et.Click += new EventHandler(OpenDynamicParameterWizard);
      et.Tag = TE;
      TE.ContextMenu.MenuItems.Add(et);

      if (!CzyDeklaracja)
      {
        MenuItem et2 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
        et2.Click += new EventHandler(OpenDynamicParameterReferenceDialog);
        TE.ContextMenu.MenuItems.Add(et2);

        MenuItem et4 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
        et4.Click += new EventHandler(OpenDynamicVariableReferenceDialog);
        et4.Tag = TE;
        TE.ContextMenu.MenuItems.Add(et4);
      }

      MenuItem et1 = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_wyboru_plikukatalogu);
      et1.Click += new EventHandler(InsertFileOpenItemClick);
      et1.Tag = TE;
      TE.ContextMenu.MenuItems.Add(et1);

      MenuItem et3 = new MenuItem(ParametryDynamiczne_Resources.Wstaw_pustą_linię);
      et3.Click += new EventHandler(InsertEndOfLineItemClick);
      et3.Tag = TE;
      TE.ContextMenu.MenuItems.Add(et3);

      MenuItem et5 = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_tekstu_do_wyświetlenia);
      et5.Click += new EventHandler(InsertDisplayTextItemClick);
      et5.Tag = TE;
      TE.ContextMenu.MenuItems.Add(et5);

      if (!CzyDeklaracja)
      {
        MenuItem menuWstawWyrazenie = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
        menuWstawWyrazenie.Click += new EventHandler(OpenExpressionBuilderDialog);
        menuWstawWyrazenie.Tag = TE;
        TE.ContextMenu.MenuItems.Add(menuWstawWyrazenie);

        MenuItem et6 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
        et6.Click += new EventHandler(OpenFunctionReferenceDialog);
        et6.Tag = TE;
        TE.ContextMenu.MenuItems.Add(et6);

        // et7 and et8 carry no Tag; their handlers below read and write definitionTextArea
        // directly, whichever TE the menu was built for.
        MenuItem et7 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_zmiennej_tekstowej);
        et7.Click += new EventHandler(OnInsertTextVariableDeclarationClick);
        TE.ContextMenu.MenuItems.Add(et7);

        MenuItem et8 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_tekstowej);
        et8.Click += new EventHandler(OnInsertTextReferenceClick);
        TE.ContextMenu.MenuItems.Add(et8);

        // A WinForms MenuItem with the caption "-" is drawn as a separator.
        MenuItem et9 = new MenuItem("-");
        TE.ContextMenu.MenuItems.Add(et9);

        MenuItem et10 = new MenuItem(ParametryDynamiczne_Resources.ZnajdźDot3);
        // The names "znajdz" and "znajdzNastepny" are the keys UpdateEditability and Szukaj use to
        // look these items up.
        et10.Name = "znajdz";
        et10.Click += new EventHandler(OnFindClick);
        TE.ContextMenu.MenuItems.Add(et10);

        MenuItem et11 = new MenuItem(ParametryDynamiczne_Resources.Znajdź_następny);
        et11.Click += new EventHandler(OnFindNextClick);
        et11.Name = "znajdzNastepny";
        TE.ContextMenu.MenuItems.Add(et11);
        // Find-next starts disabled while there is no search text; Szukaj enables it after any
        // search.
        if (nazwaSzukanegoObiektu == "") et11.Enabled = false;
      }

      if (CzyDeklaracja)
      {
        MenuItem et12 = new MenuItem(ParametryDynamiczne_Resources.Importuj_brakujące_deklaracje_parametrów_z_definicji);
        et12.Click += new EventHandler(LoadDynamicParameters);
        et12.Tag = TE;
        TE.ContextMenu.MenuItems.Add(et12);
      }
    }

    //nazwa: DisableInsertMenuItems
    //opis: Funkcja ustawia możliwość klikania guzików w menu dla widoku dialogu
    private void DisableInsertMenuItems(OpTextArea TE)
    {
      // Acts only when TE is disabled or read-only; an editable area keeps its menu as it is.
      // Items are matched by caption against the same resource strings
      // BuildDynamicParameterContextMenu uses, so the separator and the find items keep their
      // state.
      if (TE.Enabled && !TE.ReadOnly) return;
      List<string> ignoruj = new List<string>{ParametryDynamiczne_Resources.Wstawedytuj_deklarację_parametru_dynamicznego,
                                               ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego,
                                               ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej,
                                               ParametryDynamiczne_Resources.Wstaw_szablon_wyboru_plikukatalogu,
                                               ParametryDynamiczne_Resources.Wstaw_pustą_linię,
                                               ParametryDynamiczne_Resources.Wstaw_szablon_tekstu_do_wyświetlenia,
                                               ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie,
                                               ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową,
                                               ParametryDynamiczne_Resources.Wstawedytuj_deklarację_zmiennej_tekstowej,
                                               ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_tekstowej,
                                               ParametryDynamiczne_Resources.Importuj_brakujące_deklaracje_parametrów_z_definicji };
      foreach (MenuItem m in TE.ContextMenu.MenuItems)
      {
        if (ignoruj.Contains(m.Text)) m.Enabled = false;
      }
    }

    private void AttachBeforeShowMenuHandler()
    {
      // Hooks BeforeShowMenu of uxWzorzecNazwyPlikuWynikowego so OnBeforeShowMenu can add its item
      // to that box's built-in menu.
      uxWzorzecNazwyPlikuWynikowego.Properties.BeforeShowMenu += new BeforeShowMenuEventHandler(OnBeforeShowMenu);
    }

    void OnBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
    {
      string text = ParametryDynamiczne_Resources.Wstaw_zmienną_dynamiczną;
      // The caption lookup keeps a second copy from being added if the same menu is shown again.
      // The item's Enabled state is copied from the box when the item is created, and BeginGroup
      // draws a divider above it.
      if (e.Menu.Items[text] == null)
      {
        DXMenuItem menuItemDodajZmienna = new DXMenuItem(text);
        menuItemDodajZmienna.BeginGroup = true;
        menuItemDodajZmienna.Click += new EventHandler(OnInsertVariableReferenceClick);
        menuItemDodajZmienna.Tag = uxWzorzecNazwyPlikuWynikowego;
        menuItemDodajZmienna.Enabled = uxWzorzecNazwyPlikuWynikowego.Enabled && !uxWzorzecNazwyPlikuWynikowego.ReadOnly;
        e.Menu.Items.Add(menuItemDodajZmienna);
      }
    }

    void OnInsertVariableReferenceClick(object sender, EventArgs e)
    {
      // The Tag set in OnBeforeShowMenu supplies the text box. The dialog receives its text and
      // selection and may return a different selection, which is applied to the box before the
      // dialog opens.
      OpTextBox txt = (sender as DXMenuItem).Tag as OpTextBox;
      DodanieOdwolaniaDoZmiennejDynamicznejView dialog = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, dynamicVariables, true);
      dialog.ZaznaczonyTekst(txt.Text, txt.SelectionStart, txt.SelectionLength);
      txt.SelectionStart = dialog.PoczatekZaznaczenia;
      txt.SelectionLength = dialog.DlugoscZaznaczenia;
      // FormClosed fires however the dialog is closed, unlike the Saved handlers below, so the
      // insert step runs after every close.
      dialog.FormClosed += new FormClosedEventHandler(OnReferenceFormClosed);
      Context.ViewManager.ShowModal(this, dialog);
    }

    private void OnReferenceFormClosed(object sender, FormClosedEventArgs e)
    {
      // Stores the dialog for the tick handler and starts a Windows Forms timer. The text is then
      // applied on the first tick, about 100 ms later, after this handler has returned rather than
      // inside it. Each close creates a new timer.
      dialogSender = sender;
      refreshTimer = new Timer();
      refreshTimer.Interval = 100;//ms
      refreshTimer.Start();
      refreshTimer.Tick += new System.EventHandler(OnApplyReferenceTimerTick);

    }

    private void OnApplyReferenceTimerTick(object sender, EventArgs e)
    {
      // Writes the dialog's text into uxWzorzecNazwyPlikuWynikowego, then stops the timer so the
      // tick acts only once.
      ApplyInsertedTextToTextBox(uxWzorzecNazwyPlikuWynikowego, (DodanieOdwolaniaDoZmiennejDynamicznejView)dialogSender);
      refreshTimer.Stop();

    }

    #endregion

    #region Szukaj

    //nazwa: OnFindNextClick
    //opis: Funkcja odpowiedzialna za wcisniecie przycisku "Znajdz następny"
    private void OnFindNextClick(object sender, EventArgs e)
    {
      // Repeats the last search with the stored text, direction and case settings, starting from
      // the current selection.
      Szukaj();
      SelectFoundText();
    }

    private void OnFindClick(object sender, EventArgs e)
    {
      ZnajdzTekstEdycjaAnalizyView frm = new ZnajdzTekstEdycjaAnalizyView(Context);
      frm.Init(nazwaSzukanegoObiektu, isDirty, isRefreshing);
      frm.Saved += SavedFilter.OnSavedAndClosed(OnFindDialogSaved);
      Context.ViewManager.ShowModal(this, frm);
    }

    private void OnFindDialogSaved(object sender, EventArgs e)
    {
      ZnajdzTekstEdycjaAnalizyView frm = (ZnajdzTekstEdycjaAnalizyView)sender;
      // isDirty takes the dialog's WGore value and isRefreshing its UwzgledniajWielkoscLiter
      // value. In Szukaj, isDirty true means a backward search and isRefreshing true means
      // case-sensitive matching.
      nazwaSzukanegoObiektu = frm.Tekst;
      isDirty = frm.WGore;
      isRefreshing = frm.UwzgledniajWielkoscLiter;
      Szukaj();
      SelectFoundText();
    }

    /// <summary>
    /// Sets selectedIndex to the match position in definitionTextArea, or to -1. A forward search
    /// starts at the end of the selection: with text "abcabc", "abc" selected at 0 and search text
    /// "abc", p is 3 and the match is at 3. A backward search looks only at text before the
    /// selection start and takes the last match: with the selection at 3 it searches "abc" and
    /// finds 0.
    /// </summary>
    private void Szukaj()
    {
      definitionTextArea.ContextMenu.MenuItems["znajdzNastepny"].Enabled = true;

      if (!isDirty) // od poczatku do konca
      {
        int p = (definitionTextArea as TextEdit).SelectionStart + (definitionTextArea as TextEdit).SelectionLength;
        // Case-insensitive mode lowers both the text and the search string before comparing.
        if (!isRefreshing)
        {
          selectedIndex = definitionTextArea.Text.ToLower().IndexOf(nazwaSzukanegoObiektu.ToLower(), p);
        }
        else
        {
          selectedIndex = definitionTextArea.Text.IndexOf(nazwaSzukanegoObiektu, p);
        }
      }
      else
      {
        string tekst = definitionTextArea.Text.Substring(0, (definitionTextArea as TextEdit).SelectionStart);
        if (!isRefreshing)
        {
          selectedIndex = tekst.ToLower().LastIndexOf(nazwaSzukanegoObiektu.ToLower());
        }
        else
        {
          selectedIndex = tekst.LastIndexOf(nazwaSzukanegoObiektu);
        }
      }

      // Without a match a message is shown and selectedIndex stays -1, so SelectFoundText then
      // leaves the selection where it was.
      if (selectedIndex == -1)
      {
        ShowTextNotFoundMessage();
      }
    }

    private void ShowTextNotFoundMessage()
    {
      Context.ViewManager.ShowMessage(OptimaMessageId.ZnajdzTekstEdycjaAnalizy_NieZnalezionoTekst);
    }

    private void SelectFoundText()
    {
      if (selectedIndex != -1)
      {
        definitionTextArea.Focus();
        (definitionTextArea as TextEdit).SelectionStart = selectedIndex;
        (definitionTextArea as TextEdit).SelectionLength = nazwaSzukanegoObiektu.Length;
        // Resetting selectedIndex makes a second call do nothing until Szukaj runs again. The new
        // selection moves the start of the next search past the match going forward, or before it
        // going backward.
        selectedIndex = -1;
        (definitionTextArea as TextEdit).ScrollToCaret();
      }
    }


    #endregion

    #region Menu parametry dynamiczne

    //nazwa: OnInsertTextReferenceClick
    //opis: Funkcja odpowiedzialna za wstawienie odwołania do zmiennej tekstowej
    private void OnInsertTextReferenceClick(object sender, EventArgs e)
    {
      // The dialog receives the definition text and selection, and its returned selection is
      // applied to definitionTextArea before it opens. OnTextReferenceSaved then writes the result
      // back through the IWstawEdytujTekst interface.
      DodanieOdwolaniaDoZmiennejTekstowejView frm = new DodanieOdwolaniaDoZmiennejTekstowejView(Context);
      frm.ZaznaczonyTekst(definitionTextArea.Text, (definitionTextArea as TextEdit).SelectionStart, (definitionTextArea as TextEdit).SelectionLength);
      (definitionTextArea as TextEdit).SelectionStart = frm.PoczatekZaznaczenia;
      (definitionTextArea as TextEdit).SelectionLength = frm.DlugoscZaznaczenia;
      frm.Saved += SavedFilter.OnSavedAndClosed(OnTextReferenceSaved);
      Context.ViewManager.ShowModal(this, frm);
    }

    private void OnTextReferenceSaved(object sender, EventArgs e)
    {
      ApplyInsertedTextToTextArea(definitionTextArea, (IWstawEdytujTekst)sender);
    }

    //nazwa: OnInsertTextVariableDeclarationClick
    //opis: Funkcja odpowiedzialna za wstawienie parametru dynamicznego - deklaracji zmiennej tekstowej
    private void OnInsertTextVariableDeclarationClick(object sender, EventArgs e)
    {
      // The wizard also receives dynamicVariables and selectedItems. After it is saved,
      // OnTextVariableWizardSaved writes its result into definitionTextArea.
      KreatorZmiennychTekstowychView frm = new KreatorZmiennychTekstowychView(Context, dynamicVariables, selectedItems);
      frm.ZaznaczonyTekst(definitionTextArea.Text, (definitionTextArea as TextEdit).SelectionStart, (definitionTextArea as TextEdit).SelectionLength);
      (definitionTextArea as TextEdit).SelectionStart = frm.PoczatekZaznaczenia;
      (definitionTextArea as TextEdit).SelectionLength = frm.DlugoscZaznaczenia;
      frm.Saved += SavedFilter.OnSavedAndClosed(OnTextVariableWizardSaved);
      Context.ViewManager.ShowModal(this, frm);
    }

    void OnTextVariableWizardSaved(object sender, EventArgs e)
    {
      KreatorZmiennychTekstowychView frm = (KreatorZmiennychTekstowychView)sender;
      ApplyInsertedTextToTextArea(definitionTextArea, frm);
    }

    #endregion
  }
}
