/*
 * Edits the condition text of an analysis connection in a modal form, with a presenter doing the
 * loading and storing. Callers use the ViewContext constructor, which creates and attaches the
 * presenter, and then must call Init before the form loads, because OnLoad uses both the presenter
 * and the stored connection. OnLoad has the presenter load the condition and then shows it in the
 * text area, and OnSave has the presenter store it before the base save runs. A context menu on
 * the text area opens three helper dialogs, and each one rewrites the text and the caret position
 * through UstawTekst.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Analizy
{
  [View(ViewId.WarunekPodlaczeniaAnalizy)]
  [Procedure(ProcedureId.WarunekPodlaczeniaAnalizy)]
  public class WarunekPodlaczeniaAnalizyView : OpEditForm, IWarunekPodlaczeniaAnalizyView
  {
    private WarunekPodlaczeniaAnalizyPresenter _presenter;
    private PodlaczenieAnalizy _pa;
    //Dodatkowe info do przekazania do dodania od zmiennej / f-cji / procedury
    private IDictionary<string, DynamicVariable> _zmienneDynamiczne;
    private IList<object> _zaznaczenia;
    private int _procID;
    private int _kontID;
    private int _nadAnlID;

    //Zmienne pomocnicze do przenoszenia kursora
    private int curPos = -1;

    /// <summary>
    /// Only the ViewContext constructor creates a presenter; this one leaves _presenter null, so
    /// Init, OnLoad and OnSave need the other constructor.
    /// </summary>
    public WarunekPodlaczeniaAnalizyView()
    {
      _presenter = null;
      _zmienneDynamiczne = null;
      curPos = -1;
      InitializeComponent();
    }

    public WarunekPodlaczeniaAnalizyView(ViewContext context) : base(context)
    {
      _presenter = null;
      _zmienneDynamiczne = null;
      curPos = -1;
      InitializeComponent();
      _presenter = new WarunekPodlaczeniaAnalizyPresenter(this);
      AttachPresenter(_presenter);
    }

    /// <summary>
    /// Metoda inicjująca okno
    /// </summary>
    /// <param name="pa"></param>
    /// <param name="zmienneDynamiczne"></param>
    public void Init(PodlaczenieAnalizy pa, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<Object> zaznaczenia, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra)
    {
      _pa = pa;
      _zmienneDynamiczne = zmienneDynamiczne;
      _zaznaczenia = zaznaczenia;
      _procID = procID;
      _kontID = kontID;
      _nadAnlID = nadAnlID;

      // The presenter receives the same values that are kept in the fields above, before the
      // context menu is built.
      _presenter.Init(pa, _zmienneDynamiczne, procID, kontID, nadAnlID, ra);

      ZainicjujPodpowiedz(uxWarunek);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The presenter loads first, and _pa.Warunek is read only after that load.
      _presenter.ZaladujWarunek();

      uxWarunek.Text = _pa.Warunek;

      // Change tracking starts only after the initial text has been put in the area.
      uxChangeTrackingProvider.SetTrackChanges(uxWarunek, true);
    }

    /// <summary>
    /// The presenter stores the condition before the base save runs, and the base save then decides
    /// the returned result.
    /// </summary>
    protected override bool OnSave(bool requestClose)
    {
      // Zapisz powiązanie
      _presenter.ZapiszWarunek();

      return base.OnSave(requestClose);
    }

    #region Implementacja IWarunekPodlaczeniaAnalizyView
    public string Warunek
    {
      get { return uxWarunek.Text; }
      set { uxWarunek.Text = value; }
    }
    #endregion

    /// <summary>
    /// This is true only when DialogResult is OK, which is the DialogResult the designer gives
    /// uxSaveButton.
    /// </summary>
    public bool WindowAccepted
    {
      get
      {
        if (DialogResult == System.Windows.Forms.DialogResult.OK)
          return true;
        else
          return false;
      }
    }

    /// <summary>
    /// Inicjator pola tekstowego: podpowiedź w menu kontekstowyh
    /// </summary>
    /// <param name="pb"></param>
    private void ZainicjujPodpowiedz(OpTextArea pb)
    {
      // A new menu replaces any context menu the text area already has, then three items are added
      // with Ctrl+Z, Ctrl+W and Ctrl+F shortcuts.
      ContextMenu systemMenu = new ContextMenu();
      pb.ContextMenu = systemMenu;

      MenuItem zmDyn = new MenuItem(ParametryDynamiczne_Resources.Wstaw_zmienną_warunku);
      zmDyn.Shortcut = Shortcut.CtrlZ;
      zmDyn.Click += new EventHandler(zmDyn_Click);

      pb.ContextMenu.MenuItems.Add(zmDyn);

      MenuItem zmDynKreator = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
      zmDynKreator.Shortcut = Shortcut.CtrlW;
      zmDynKreator.Click += new EventHandler(zmDynKreator_Click);
      pb.ContextMenu.MenuItems.Add(zmDynKreator);

      MenuItem zmDynKreatorWyr = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
      zmDynKreatorWyr.Shortcut = Shortcut.CtrlF;
      zmDynKreatorWyr.Click += new EventHandler(zmDynKreatorWyr_Click);
      pb.ContextMenu.MenuItems.Add(zmDynKreatorWyr);
    }

    /// <summary>
    /// Kliknięcie w podpowiedź w mencu kontekstowym
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void zmDyn_Click(object sender, EventArgs e)
    {
      // The sender must be a MenuItem in a ContextMenu whose SourceControl is a TextBoxMaskBox;
      // any other source control makes the explicit cast throw InvalidCastException.
      MenuItem item = sender as MenuItem;
      ContextMenu parent = (ContextMenu)item.Parent;
      TextBoxMaskBox source = (TextBoxMaskBox)parent.SourceControl;
      TextBoxMaskBox wyr = source;

      DodanieOdwolaniaDoZmiennejDynamicznejView dodanieZmiennejDynamicznej = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, _zmienneDynamiczne, false);
      // The dialog is given the text and the current selection, and the box's selection is then
      // set to the range the dialog reports, before the dialog is shown.
      dodanieZmiennejDynamicznej.ZaznaczonyTekst(wyr.Text, wyr.SelectionStart, wyr.SelectionLength);
      wyr.SelectionStart = dodanieZmiennejDynamicznej.PoczatekZaznaczenia;
      wyr.SelectionLength = dodanieZmiennejDynamicznej.DlugoscZaznaczenia;

      // The callback writes the dialog's result into uxWarunek, not into the source box found
      // above.
      dodanieZmiennejDynamicznej.Saved += SavedFilter.OnSavedAndClosed((a, b) =>
      {
        UstawTekst(uxWarunek, (DodanieOdwolaniaDoZmiennejDynamicznejView)a); 
      });
      Context.ViewManager.ShowModal(this, dodanieZmiennejDynamicznej);
    }

    /// <summary>
    /// Kliknięcie w podpowiedź w mencu kontekstowym
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void zmDynKreatorWyr_Click(object sender, EventArgs e)
    {
      MenuItem item = sender as MenuItem;
      ContextMenu parent = (ContextMenu)item.Parent;
      TextBoxMaskBox source = (TextBoxMaskBox)parent.SourceControl;
      TextBoxMaskBox wyr = source;

      // This follows the same steps as zmDyn_Click, but with the function or procedure dialog,
      // which also receives _zaznaczenia.
      DodanieOdwolaniaDoFunkcjiLubProceduryView kreator = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, _zmienneDynamiczne, _zaznaczenia, false);
      kreator.ZaznaczonyTekst(wyr.Text, wyr.SelectionStart, wyr.SelectionLength);
      wyr.SelectionStart = kreator.PoczatekZaznaczenia;
      wyr.SelectionLength = kreator.DlugoscZaznaczenia;

      kreator.Saved += SavedFilter.OnSavedAndClosed((a, b) =>
      {
        UstawTekst(uxWarunek, (DodanieOdwolaniaDoFunkcjiLubProceduryView)a);
      });

      Context.ViewManager.ShowModal(this, kreator);
    }

    /// <summary>
    /// Kliknięcie w podpowiedź w mencu kontekstowym
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void zmDynKreator_Click(object sender, EventArgs e)
    {
      // This handler reads uxWarunek directly instead of the menu's source control, and it also
      // passes the current text to the dialog's constructor.
      KreatorWyrazenView kreatorWyra = new KreatorWyrazenView(Context, _zmienneDynamiczne, _zaznaczenia, false, uxWarunek.Text);
      kreatorWyra.ZaznaczonyTekst(uxWarunek.Text, uxWarunek.SelectionStart, uxWarunek.SelectionLength);
      uxWarunek.SelectionStart = kreatorWyra.PoczatekZaznaczenia;
      uxWarunek.SelectionLength = kreatorWyra.DlugoscZaznaczenia;

      kreatorWyra.Saved += SavedFilter.OnSavedAndClosed((a, b) =>
      {
        UstawTekst(uxWarunek, (KreatorWyrazenView)a);
      }); 

      Context.ViewManager.ShowModal(this, kreatorWyra);
    }

    /// <summary>
    /// Funkcja służąca do ustawienia warunku.
    /// </summary>
    /// <param name="wyr"></param>
    /// <param name="kreatorWyra"></param>
    void UstawTekst(OpTextArea wyr, IWstawEdytujTekst kreatorWyra)
    {
      //Blokada zaznaczenia od mieszczenia
      wyr.SelectionLength = 0;

      // The whole text is replaced by the dialog's output and the caret is moved to
      // PozycjaKursora; for example, output "A AND B" with position 7 leaves the caret after B,
      // and the area then scrolls to it.
      wyr.Text = kreatorWyra.TekstWyjsciowy;
      wyr.SelectionStart = kreatorWyra.PozycjaKursora;
      wyr.ScrollToCaret();
    }

    /// <summary>
    /// On each activation the caret goes to curPos when it is zero or more, otherwise to 0, with no
    /// selection, and curPos is then reset to -1.
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
      base.OnActivated(e);

      uxWarunek.Focus();

      //Ustawienie zaznaczenia
      if (curPos >= 0)
        uxWarunek.SelectionStart = curPos;
      else
        uxWarunek.SelectionStart = 0;

      uxWarunek.SelectionLength = 0;
      curPos = -1;
      uxWarunek.ScrollToCaret();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The save button gets DialogResult OK here, which WindowAccepted relies on, and MinimumSize
    /// is set from the size that ApplyResources has just applied.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WarunekPodlaczeniaAnalizyView));
      this.uxRibbonPageGroup = new OpRibbonPageGroup();
      this.uxImageListFromGlobalResource = new Components.OpImageListFromGlobalResource();
      this.uxWarunek = new OpTextArea();
      this.uxWarunek_Prompt = new Controls.OpLabel();
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).BeginInit();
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
      this.uxStatusMessageProvider.SetStatusMessage(this.uxWarunek, resources.GetString("uxWarunek.StatusMessage"));
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      this.uxRibbon.GroupAnimationLength = 0;
      this.uxRibbon.Images = this.uxImageListFromGlobalResource;
      this.uxRibbon.LargeImages = this.uxImageListFromGlobalResource;
      this.uxRibbon.PageAnimationLength = 0;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxRibbonPageGroup
      // 
      this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
      // 
      // uxWarunek
      // 
      resources.ApplyResources(this.uxWarunek, "uxWarunek");
      this.uxWarunek.MenuManager = this.uxRibbon;
      this.uxWarunek.Name = "uxWarunek";
      // 
      // uxWarunek_Prompt
      // 
      this.uxWarunek_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxWarunek_Prompt.Appearance.Font")));
      this.uxWarunek_Prompt.Appearance.Options.UseFont = true;
      resources.ApplyResources(this.uxWarunek_Prompt, "uxWarunek_Prompt");
      this.uxWarunek_Prompt.Name = "uxWarunek_Prompt";
      // 
      // WarunekPodlaczeniaAnalizyView
      // 
      this.AcceptButton = null;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.uxWarunek);
      this.Controls.Add(this.uxWarunek_Prompt);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimumSize = this.Size;
      this.Name = "WarunekPodlaczeniaAnalizyView";
      this.Controls.SetChildIndex(this.uxWarunek_Prompt, 0);
      this.Controls.SetChildIndex(this.uxWarunek, 0);
      this.Controls.SetChildIndex(this.uxCancelButton, 0);
      this.Controls.SetChildIndex(this.uxSaveButton, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    private OpRibbonPageGroup uxRibbonPageGroup;
    private Controls.OpLabel uxWarunek_Prompt;
    private OpTextArea uxWarunek;
    private OpImageListFromGlobalResource uxImageListFromGlobalResource;
  }
}
