/*
 * A WinForms dialog that builds a reference to a dynamic parameter and splices it into a caller's
 * text. The caller first passes its text and selection to ZaznaczonyTekst, which picks the base
 * reference: either the selected text or the "??" token under the cursor. OnLoad then reads the
 * parameter names from the analysis text, fills the dropdown, and sets the controls from the base
 * reference. Every later change to the dropdown, the modifiers or the checkbox rebuilds the
 * read-only preview. After OK, TekstWyjsciowy and PozycjaKursora return the text with the preview
 * replacing the selection, and the new cursor position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;

using DevExpress.XtraEditors;
using System.Text.RegularExpressions;

namespace Optima.Common.View.WinForms.Analizy
{
  [Procedure(ProcedureId.DodanieOdwolaniaDoParametruDynamicznego)]
  [View(ViewId.DodanieOdwolaniaDoParametruDynamicznegoView)]
  public class DodanieOdwolaniaDoParametruDynamicznegoView : OpEditForm, IDodanieOdwolaniaDoParametruDynamicznegoView, IWstawEdytujTekst
  {
    #region -- Presenter --

    /// <summary>
    /// Presenter obsługujący działania widoku
    /// </summary>
    private DodanieOdwolaniaDoParametruDynamicznegoPresenter _presenter;

    #endregion

    #region -- Konstruktor --
    /// <summary>
    /// Creates the form without a presenter and keeps the analysis text empty, so OnLoad parses an
    /// empty query.
    /// </summary>
    public DodanieOdwolaniaDoParametruDynamicznegoView()
      : base()
    {
      InitializeComponent();
      _presenter = null;
    }
    /// <summary>
    /// Stores the analysis text that OnLoad parses for parameter names. ZaznaczonyTekst should be
    /// called before the form loads, so that the base reference exists when the controls are set.
    /// </summary>
    public DodanieOdwolaniaDoParametruDynamicznegoView(ViewContext context, IDictionary<string, DynamicVariable> zmienneDynamiczne, string tekstAnalizy)
      : base(context)
    {
      InitializeComponent();
      _presenter = new DodanieOdwolaniaDoParametruDynamicznegoPresenter(this);
      AttachPresenter(_presenter);
      _zmienneDynamiczne = zmienneDynamiczne;
      _tekstAnalizy = tekstAnalizy;
    }
    #endregion
    #region - -Metody standardowe --

    /// <summary>
    /// The handlers are attached before the base reference is applied, so every value set during
    /// setup also rebuilds the preview.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      uxParametryDynamiczne.TextChanged += new EventHandler(UxParametryDynamiczne_TextChanged);
      uxModyfikatory.TextChanged += new EventHandler(UxModyfikatory_TextChanged);
      //tworzenie bazowego odwołania
      UstawBazoweOdwolanieDoParametruDynamicznego();
    }

    /// <summary>
    /// A change to the modifiers goes through the same preview rebuild as a change to the
    /// parameter.
    /// </summary>
    void UxModyfikatory_TextChanged(object sender, EventArgs e)
    {
      UxParametryDynamiczne_TextChanged(sender, e);
    }
    /// <summary>
    /// Every edit of the parameter, the modifiers or the quoting checkbox comes here to rebuild the
    /// preview. Unquoted it is "??" + modifiers + name, e.g. "_X_" and "NAZWA" give "??_X_NAZWA".
    /// Quoted it is "??_Q" + modifiers + name, e.g. no modifiers and "N" give "??_QN".
    /// </summary>
    void UxParametryDynamiczne_TextChanged(object sender, EventArgs e)
    {
      //Dodaj odwołanie:
      if (uxOtaczajApostrofami.Checked)
        uxPodglad.Text = "??" + "_Q" + uxModyfikatory.Text + uxParametryDynamiczne.Text;
      else
        uxPodglad.Text = "??" + uxModyfikatory.Text + uxParametryDynamiczne.Text;
    }
    /// <summary>
    /// Ustawia listę dostępnych parametrów na podstawie bazowego tekstu analizy
    /// </summary>
    private void UstawBazoweOdwolanieDoParametruDynamicznego()
    {
      List<string> listaParametrow = new List<string>();
      #region Wyszukiwanie parametrów dynamicznych
      Analiza analiza = new Analiza(false, 0, new RepozytoriumAnaliz());
      analiza.Zapytanie = _tekstAnalizy;
      // Parameter names come from parsing the analysis query, and entries named "EOL" are left out
      // of the list.
      foreach (var para in analiza.ParametryDynamiczne)
        if (para.Value.OrgName != "EOL")
         listaParametrow.Add(para.Value.OrgName);
      #endregion
      uxParametryDynamiczne.DataSource = listaParametrow;
      uxParametryDynamiczne.SelectedIndex = 0;
      // Tries three forms of the base reference: the bare name, "??" plus the name, and "??_Q"
      // plus the name. For "??_QNAZWA" the second test looks for "_QNAZWA", finds nothing, and the
      // third test selects "NAZWA" and ticks the quoting box.
      if (listaParametrow.Contains(_bazoweOdwolanie))
      {
        uxParametryDynamiczne.SelectedIndex = listaParametrow.IndexOf(_bazoweOdwolanie);
      }
      else if ((_bazoweOdwolanie.StartsWith("??")) && (listaParametrow.Contains(_bazoweOdwolanie.Substring(2))))
      {
        uxParametryDynamiczne.SelectedIndex = listaParametrow.IndexOf(_bazoweOdwolanie.Substring(2));
      }
      else if ((_bazoweOdwolanie.StartsWith("??_Q")) && (listaParametrow.Contains(_bazoweOdwolanie.Substring(4))))
      {
        uxParametryDynamiczne.SelectedIndex = listaParametrow.IndexOf(_bazoweOdwolanie.Substring(4));
        uxOtaczajApostrofami.Checked = true;
      }
      // Matches "??" followed by at least one letter, digit or underscore, anywhere in the base
      // reference.
      Regex rxModyfikatory = new Regex(@"\?\?([A-Z]|[a-z]|[0-9]|[_])+");
      if (rxModyfikatory.Match(_bazoweOdwolanie).Success)
      {//wyciągnij modifier
        // The modifier runs from the first underscore to the last one, both included. In
        // "??_Q_X_NAZWA" those are at 2 and 6, which gives "_Q_X_" and the name "NAZWA". IndexOf
        // returns -1 when there is no underscore, and the check below rejects that.
        int poczatekModyfikatora = _bazoweOdwolanie.IndexOf("_");
        int koniecModyfikatora = _bazoweOdwolanie.LastIndexOf("_");
        if (poczatekModyfikatora > 0 && koniecModyfikatora > 0)
        {
          string modifier = _bazoweOdwolanie.Substring(poczatekModyfikatora, koniecModyfikatora - poczatekModyfikatora + 1);
          // The modifier is applied only when the text after the last underscore is a known
          // parameter name.
          if (listaParametrow.Contains(_bazoweOdwolanie.Substring(koniecModyfikatora + 1)))
          {
            // A leading "_Q" becomes the checkbox state, not modifier text. "_Q_X_" therefore
            // leaves "_X_" as the modifiers, and the preview is rebuilt as "??_Q_X_NAZWA".
            if (modifier.StartsWith("_Q"))
            {
              uxModyfikatory.Text = modifier.Substring(2);
              uxOtaczajApostrofami.Checked = true;
            }
            else
              uxModyfikatory.Text = modifier;
            uxParametryDynamiczne.Text = _bazoweOdwolanie.Substring(koniecModyfikatora + 1);
          }
        }
      }
      listaParametrow.Sort();
    }
    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }
    #endregion
    #region -- Metody --

    /// <summary>
    /// Wyszukuje odwołanie do parametru dynamicznego
    /// </summary>
    public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
    {
      selStart = pos;
      selLength = 0;
      string result = "";
      // Returns the first "??" token whose span contains pos, both ends included, so a cursor
      // right after the token still hits it. In "a ??X b" the token starts at 2 and ends at 5, so
      // pos 5 matches. With no hit it returns "" and leaves the selection at pos with length 0.
      Regex r = new Regex(@"\?\?([a-z]|[A-Z]|[0-9]|[_])+");
      MatchCollection m = r.Matches(input);

      selStart = pos;
      selLength = 0;

      foreach (Match match in m)
      {
        if ((match.Index <= pos) && ((match.Index + match.Length) >= pos))
        {
          result = match.Value;
          selStart = match.Index;
          selLength = match.Length;
          break;
        }
      }
      return result;
    }
    #endregion
    #region -- Implementacja IDodanieOdwolaniaDoParametruDynamicznegoView --

    /// <summary>
    /// The reference to insert is whatever the preview shows.
    /// </summary>
    public string Odwolanie
    {
      get
      {
        return uxPodglad.Text;
      }
    }
    /// <summary>
    /// The save button's DialogResult is set to OK in InitializeComponent, so pressing it makes
    /// this true.
    /// </summary>
    public bool WindowAccepted
    {
      get
      {
        return (this.DialogResult == System.Windows.Forms.DialogResult.OK) ? true : false;
      }
    }
    private void uxOtaczajApostrofami_CheckedChanged(object sender, EventArgs e)
    {
      UxParametryDynamiczne_TextChanged(sender, e);
    }
    /// <summary>
    /// An empty selection is widened to the token under the cursor, so that token gets replaced
    /// instead of kept. Substring throws if start plus length goes past the end of Tekst.
    /// </summary>
    public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
    {
      _tekstWejsciowy = Tekst;
      _pozycjaKursora = PoczatekZaznaczenia;
      _dlugoscZaznaczenia = DlugoscZaznaczenia;
      string tekstZaznaczenia = _tekstWejsciowy.Substring(_pozycjaKursora, _dlugoscZaznaczenia);
      if (tekstZaznaczenia.Length == 0)
      {
        int outp_selstart, output_sellength;
        tekstZaznaczenia = PobierzOdwolanie(_tekstWejsciowy, _pozycjaKursora, out outp_selstart, out output_sellength);
        _pozycjaKursora = outp_selstart;
        _dlugoscZaznaczenia = output_sellength;
      }
      _bazoweOdwolanie = tekstZaznaczenia;
    }
    public string TekstWyjsciowy
    {
      get
      {
        int poczatek = _pozycjaKursora;
        int dlugosc = _dlugoscZaznaczenia;
        // Returns the text before the selection, then the reference, then the text after the
        // selection. For "x ??A y" with start 2, length 3 and preview "??_QA", the result is "x
        // ??_QA y".
        string tekstWyj = _tekstWejsciowy.Substring(0, _pozycjaKursora) + this.Odwolanie + _tekstWejsciowy.Substring(_pozycjaKursora + _dlugoscZaznaczenia);
        return tekstWyj;
      }
    }
    public int PozycjaKursora
    {
      get
      {
        // Places the cursor just after the inserted reference. In the example above that is 2 + 5
        // = 7.
        return _pozycjaKursora + this.Odwolanie.Length;
      }
    }
    /// <summary>
    /// The length of the replaced span, which may have been widened by ZaznaczonyTekst.
    /// </summary>
    public int DlugoscZaznaczenia { get { return _dlugoscZaznaczenia; } }
    public int PoczatekZaznaczenia { get { return _pozycjaKursora; } }
    
    #endregion
    #region -- Clean up --

    /// <summary>
    /// Disposes the designer components when they exist, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region - Component Designer generated code
    /// <summary>
    /// Designer layout. It makes the preview read-only, gives the save button its OK result, and
    /// attaches the checkbox handler that rebuilds the preview.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DodanieOdwolaniaDoParametruDynamicznegoView));
      this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
      this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
      this.uxModyfikatory = new OpTextBox();
      this.uxModyfikatory_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxOtaczajApostrofami = new Optima.Common.View.WinForms.Controls.OpCheckBox();
      this.uxParametryDynamiczne = new OpDropDown();
      this.uxPodglad_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxLista_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxPodglad = new OpTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxModyfikatory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxOtaczajApostrofami)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxOtaczajApostrofami.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxParametryDynamiczne.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // uxSaveButton
      // 
      resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
      this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
      this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      // 
      // uxCancelButton
      // 
      resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
      this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
      this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      // 
      // uxRibbonToolsPage
      // 
      this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
      resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
      this.uxRibbonToolsPage.Visible = false;
      // 
      // uxStatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxModyfikatory, resources.GetString("uxModyfikatory.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxOtaczajApostrofami, resources.GetString("uxOtaczajApostrofami.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxParametryDynamiczne, resources.GetString("uxParametryDynamiczne.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, resources.GetString("uxPodglad.StatusMessage"));
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      this.uxRibbon.GroupAnimationLength = 0;
      this.uxRibbon.Images = (object)this.uxImageList;
      this.uxRibbon.LargeImages = (object)this.uxImageList;
      this.uxRibbon.PageAnimationLength = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxRibbonPageGroup
      // 
      this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
      // 
      // uxModyfikatory
      // 
      resources.ApplyResources(this.uxModyfikatory, "uxModyfikatory");
      this.uxModyfikatory.MenuManager = this.uxRibbon;
      this.uxModyfikatory.Name = "uxModyfikatory";
      // 
      // uxModyfikatory_Prompt
      // 
      resources.ApplyResources(this.uxModyfikatory_Prompt, "uxModyfikatory_Prompt");
      this.uxModyfikatory_Prompt.Name = "uxModyfikatory_Prompt";
      // 
      // uxOtaczajApostrofami
      // 
      resources.ApplyResources(this.uxOtaczajApostrofami, "uxOtaczajApostrofami");
      this.uxOtaczajApostrofami.Name = "uxOtaczajApostrofami";
      this.uxOtaczajApostrofami.Properties.Caption = resources.GetString("uxOtaczajApostrofami.Properties.Caption");
      this.uxOtaczajApostrofami.CheckedChanged += new System.EventHandler(this.uxOtaczajApostrofami_CheckedChanged);
      // 
      // uxParametryDynamiczne
      // 
      resources.ApplyResources(this.uxParametryDynamiczne, "uxParametryDynamiczne");
      this.uxParametryDynamiczne.MenuManager = this.uxRibbon;
      this.uxParametryDynamiczne.Name = "uxParametryDynamiczne";
      this.uxParametryDynamiczne.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxParametryDynamiczne.Properties.Buttons"))))});
      // 
      // uxPodglad_Prompt
      // 
      resources.ApplyResources(this.uxPodglad_Prompt, "uxPodglad_Prompt");
      this.uxPodglad_Prompt.Name = "uxPodglad_Prompt";
      // 
      // uxLista_Prompt
      // 
      resources.ApplyResources(this.uxLista_Prompt, "uxLista_Prompt");
      this.uxLista_Prompt.Name = "uxLista_Prompt";
      // 
      // uxPodglad
      // 
      resources.ApplyResources(this.uxPodglad, "uxPodglad");
      this.uxPodglad.MenuManager = this.uxRibbon;
      this.uxPodglad.Name = "uxPodglad";
      this.uxPodglad.Properties.ReadOnly = true;
      // 
      // DodanieOdwolaniaDoParametruDynamicznegoView
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.uxModyfikatory);
      this.Controls.Add(this.uxModyfikatory_Prompt);
      this.Controls.Add(this.uxOtaczajApostrofami);
      this.Controls.Add(this.uxParametryDynamiczne);
      this.Controls.Add(this.uxLista_Prompt);
      this.Controls.Add(this.uxPodglad_Prompt);
      this.Controls.Add(this.uxPodglad);
      this.MinimumSize = this.Size;
      this.Name = "DodanieOdwolaniaDoParametruDynamicznegoView";
      this.Controls.SetChildIndex(this.uxPodglad, 0);
      this.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
      this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
      this.Controls.SetChildIndex(this.uxParametryDynamiczne, 0);
      this.Controls.SetChildIndex(this.uxCancelButton, 0);
      this.Controls.SetChildIndex(this.uxOtaczajApostrofami, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      this.Controls.SetChildIndex(this.uxModyfikatory_Prompt, 0);
      this.Controls.SetChildIndex(this.uxModyfikatory, 0);
      this.Controls.SetChildIndex(this.uxSaveButton, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxModyfikatory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxOtaczajApostrofami.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxOtaczajApostrofami)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxParametryDynamiczne.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion - Component Designer generated code

    #region - Kontrolki -
    private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
    private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
    private Optima.Common.View.WinForms.Controls.OpLabel uxPodglad_Prompt;
    private Optima.Common.View.WinForms.Controls.OpLabel uxLista_Prompt;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxPodglad;
    private Optima.Common.View.WinForms.Controls.OpDropDown uxParametryDynamiczne;
    private Optima.Common.View.WinForms.Controls.OpCheckBox uxOtaczajApostrofami;
    private Optima.Common.View.WinForms.Controls.OpTextBox uxModyfikatory;
    private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikatory_Prompt;
    #endregion

    #region - Zmienne prywatne -
    /// <summary>
    /// Prywatny komponent przechowujący kontenery komponentów widoku
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Zmienne dynamiczne określone dla analizy
    /// </summary>
    private IDictionary<string, DynamicVariable> _zmienneDynamiczne;
    /// <summary>
    /// Bazowy odwołanie do parametru dynamicznego
    /// </summary>
    private string _bazoweOdwolanie = "";
    /// <summary>
    /// Tekst analizy, na podstawie którego utworzony jest edytor
    /// </summary>
    private string _tekstAnalizy = "";
    /// <summary>
    /// Tekst wejściowy pola, w którym odbywa się wstawianie parametru dynamicznego 
    /// </summary>
    private string _tekstWejsciowy = "";
    /// <summary>
    /// Pozycja kursora (char index, nie byte index)
    /// </summary>
    private int _pozycjaKursora = 0;
    /// <summary>
    /// Zaznaczenie, które zostanie zastąpione tym parametrem
    /// </summary>
    private int _dlugoscZaznaczenia = 0;
    #endregion


    #region - Implementacja IDodanieOdwolaniaDoParametruDynamicznegoView -
    #region - Events klasy przodka IDodanieOdwolaniaDoParametruDynamicznegoView -
    /// <summary>
    /// The interface events forward to the form's own Load and Shown events, so a subscriber
    /// receives the real form events.
    /// </summary>
    event EventHandler IView.Load
    {
      add { this.Load += value; }
      remove { this.Load -= value; }
    }
    event EventHandler IEditView.Shown
    {
      add { this.Shown += value; }
      remove { this.Shown -= value; }
    }
    #endregion
    #region - Właściwości klasy przodka IDodanieOdwolaniaDoParametruDynamicznegoView -
    bool IView.Visible { get { return this.Visible; } }
    #endregion
    #region - Metody klasy przodka IDodanieOdwolaniaDoParametruDynamicznegoView -    
    /// <summary>
    /// Closing through the interface closes the form.
    /// </summary>
    void IView.Close() { this.Close(); }
    #endregion
    #endregion
  }

}
