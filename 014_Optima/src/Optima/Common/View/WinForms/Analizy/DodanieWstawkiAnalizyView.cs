/*
 * Edits one analysis snippet, written as "@INS name||parameter INS@", for a host editor. The host
 * passes its text and selection to ZaznaczonyTekst, which keeps either the selected text or the
 * snippet around the cursor. On load, that snippet is split back into the drop-down, condition and
 * parameter boxes. Each edit rebuilds the read-only preview, which TekstWyjsciowy splices over the
 * stored selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Forms;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.AnalizyUkladajKarteWraz)]
    [View(ViewId.DodanieWstawkiAnalizyView)]
    public class DodanieWstawkiAnalizyView : OpEditForm, IDodanieWstawkiAnalizyView, IWstawEdytujTekst
    {
        #region Fields

        private DodanieWstawkiAnalizyPresenter presenter;
        /// <summary>
        /// Snippet text parsed on load, and the host's whole text that TekstWyjsciowy rebuilds.
        /// </summary>
        string zaznaczonaWstawka = "", tekst = "";
        /// <summary>
        /// Range in tekst that the preview replaces; it may be widened to cover the snippet around
        /// the cursor.
        /// </summary>
        int poczatekZaznaczenia = 0, dlugoscZaznaczenia = 0;

        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxPodglad_Prompt;
        private OpLabel uxLista_Prompt;
        private OpTextBox uxPodglad;
        private OpMultiColumnDropDown faFakeText;
        private OpLabel uxWarunek_Prompt;
        private OpTextArea warunek;
        private OpTextArea pole;
        private OpLabel uxParametry_Prompt;

        #endregion

        #region Constructors

    public DodanieWstawkiAnalizyView()
    {
      Logger.Log();

      this.presenter = null;

      InitializeComponent();
    }

    public DodanieWstawkiAnalizyView(ViewContext context, IDictionary<string, DynamicVariable> zmienneDynamiczne)
            : base(context)
    {
      Logger.Log();

      this.presenter = null;

      InitializeComponent();

      this.presenter = new DodanieWstawkiAnalizyPresenter(this);
      AttachPresenter(this.presenter);
      // Both editors share one handler, so the preview follows either one. It is attached before
      // presenter.Init and initializeValues, so their settings fill the preview too.
      faFakeText.TextChanged += new EventHandler(faFakeText_TextChanged);
      pole.TextChanged += new EventHandler(faFakeText_TextChanged);
      this.presenter.Init(zmienneDynamiczne);
    }

        #endregion

    void faFakeText_TextChanged(object sender, EventArgs e)
    {
      // Example: name Abc and parameter x give "@INS Abc||x INS@".
      uxPodglad.Text = "@INS " + faFakeText.Text + "||" + pole.Text + " INS@";
    }
    protected override void OnLoad(EventArgs e)
    {
      try
      {
        // Copies the field between the first and second '|'. With no '|', the exception is
        // swallowed and the box keeps its text.
        warunek.Text = zaznaczonaWstawka.Split('|')[1];
      }
      catch { }
      base.OnLoad(e);
      initializeValues();
    }

        /// <summary>
        /// Fills the drop-down from presenter.ListaWstawekAnaliz, marking each row as standard or
        /// user, then preselects the snippet being edited.
        /// </summary>
        private void initializeValues()
        {
            var tabela = new System.Data.DataTable();
            var col1 = tabela.Columns.Add("Nazwa", typeof(string));
            var col2 = tabela.Columns.Add("Typ", typeof(string));

            var list = faFakeText;
            list.Properties.DataSource = tabela;
            list.Properties.DisplayMember = col1.ColumnName;
            foreach (WstawkaAnalizy wstawka in presenter.ListaWstawekAnaliz)
            {
                string standardowaTxt;
                if (wstawka.Standardowa)
                    standardowaTxt = Properties.Resources.StandardowaUpper;
                else
                    standardowaTxt = Properties.Resources.UzytkownikaUpper;
                tabela.Rows.Add(wstawka.Nazwa, standardowaTxt);
            }
            try
            {

                string wyrazenie = "";
                // Skips the five-character "@INS " and keeps the name up to the first '|': "@INS
                // Abc||x INS@" gives "Abc". Snippets of 10 characters or fewer leave the name
                // empty.
                if (zaznaczonaWstawka.Length > 10)
                    wyrazenie = zaznaczonaWstawka.Substring(5).Split('|')[0];
                wyrazenie = wyrazenie.Trim();
                foreach (WstawkaAnalizy wstawka in presenter.ListaWstawekAnaliz)
                {
                    if (wstawka.Nazwa.Equals(wyrazenie))
                    {
                        faFakeText.Text = wyrazenie;
                        // The parameter is the third field minus its last five characters, "
                        // INS@": "x INS@" gives "x".
                        string parametr = zaznaczonaWstawka.Split('|')[2];
                        parametr = parametr.Substring(0, parametr.Length - 5);
                        parametr = parametr.Trim();
                        pole.Text = parametr;
                        break;
                    }
                }
            }
            catch (Exception ex)
            { }

            // With no match, or with the bracketed empty-value text, the first table row is
            // chosen.
            if (faFakeText.Text == "" || faFakeText.Text == null ||
           (faFakeText.Text ==
                        "[" + Optima.Common.View.WinForms.Properties.Resources.Wartosc_jest_pusta + "]"))
            {
                string pierwszy = tabela.Rows[0]["Nazwa"].ToString();
                faFakeText.Text = pierwszy;
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

    #region Public methods
    public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
    {
      string ret = "";
      DynamicExpressionManager expManager = new DynamicExpressionManager();
      int end = expManager.FindOutsideText(" INS@", input, pos);
      int start = expManager.FindOutsideTextRev("@INS ", input, pos);
      selStart = pos;
      selLength = 0;
      try
      {
        ret = input.Substring(start, end - start) + " INS@";
        selStart = start;
        selLength = ret.Length;
      }
      catch (Exception) { }
      return ret;
    }

        #endregion
        public string Wstawka
        {
            get
            {
                return uxPodglad.Text;
            }
        }
        public bool WindowAccepted
        {
            get
            {
                // True only after the dialog closes with OK, which the save button sets.
                if (DialogResult == DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            tekst = Tekst;
            poczatekZaznaczenia = PoczatekZaznaczenia;
            dlugoscZaznaczenia = DlugoscZaznaczenia;
            int real_start;
            int real_dl;
            // An empty selection is widened to the enclosing snippet. OnLoad reads
            // zaznaczonaWstawka, so this must run before the form is shown.
            string part = tekst.Substring(poczatekZaznaczenia, dlugoscZaznaczenia);
            if (part.Length == 0)
            {
                string wyklad = PobierzOdwolanie(tekst, poczatekZaznaczenia, out real_start, out real_dl);
                poczatekZaznaczenia = real_start; dlugoscZaznaczenia = real_dl;
                part = wyklad;
            }
            zaznaczonaWstawka = part;
        }
        public string TekstWyjsciowy
        {
            get
            {
                // For tekst "abc", start 1 and length 1, this gives "a", then the preview, then
                // "c".
                string wyklad = tekst.Substring(0, poczatekZaznaczenia) + uxPodglad.Text + tekst.Substring(poczatekZaznaczenia + dlugoscZaznaczenia);
                return wyklad;
            }
        }
        public int PozycjaKursora
        {
            get
            {
                return poczatekZaznaczenia + Wstawka.Length;
            }
        }
        public int DlugoscZaznaczenia
        {
            get
            {
                return dlugoscZaznaczenia;
            }
        }
        public int PoczatekZaznaczenia
        {
            get
            {
                return poczatekZaznaczenia;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The resource keys use the control names set here: uxParametry for pole and
        /// uxListaWstawek for faFakeText. The condition and preview boxes are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DodanieWstawkiAnalizyView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource();
            this.pole = new OpTextArea();
            this.uxParametry_Prompt = new OpLabel();
            this.uxWarunek_Prompt = new OpLabel();
            this.warunek = new OpTextArea();
            this.faFakeText = new OpMultiColumnDropDown();
            this.uxPodglad_Prompt = new OpLabel();
            this.uxLista_Prompt = new OpLabel();
            this.uxPodglad = new OpTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pole.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warunek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.faFakeText.Properties)).BeginInit();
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
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.faFakeText, resources.GetString("uxListaWstawek.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, resources.GetString("uxPodglad.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxParametry
            // 
            resources.ApplyResources(this.pole, "uxParametry");
            this.pole.MenuManager = this.uxRibbon;
            this.pole.Name = "uxParametry";
            // 
            // uxParametry_Prompt
            // 
            resources.ApplyResources(this.uxParametry_Prompt, "uxParametry_Prompt");
            this.uxParametry_Prompt.Name = "uxParametry_Prompt";
            // 
            // uxWarunek_Prompt
            // 
            resources.ApplyResources(this.uxWarunek_Prompt, "uxWarunek_Prompt");
            this.uxWarunek_Prompt.Name = "uxWarunek_Prompt";
            // 
            // uxWarunek
            // 
            resources.ApplyResources(this.warunek, "uxWarunek");
            this.warunek.MenuManager = this.uxRibbon;
            this.warunek.Name = "uxWarunek";
            this.warunek.Properties.ReadOnly = true;
            this.warunek.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxListaWstawek
            // 
            resources.ApplyResources(this.faFakeText, "uxListaWstawek");
            this.faFakeText.MenuManager = this.uxRibbon;
            this.faFakeText.Name = "uxListaWstawek";
            this.faFakeText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxListaWstawek.Properties.Buttons"))))});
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
            // DodanieWstawkiAnalizyView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pole);
            this.Controls.Add(this.uxParametry_Prompt);
            this.Controls.Add(this.uxWarunek_Prompt);
            this.Controls.Add(this.warunek);
            this.Controls.Add(this.faFakeText);
            this.Controls.Add(this.uxPodglad);
            this.Controls.Add(this.uxPodglad_Prompt);
            this.Controls.Add(this.uxLista_Prompt);
            this.MinimumSize = this.Size;
            this.Name = "DodanieWstawkiAnalizyView";
            this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
            this.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
            this.Controls.SetChildIndex(this.uxPodglad, 0);
            this.Controls.SetChildIndex(this.faFakeText, 0);
            this.Controls.SetChildIndex(this.warunek, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxWarunek_Prompt, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxParametry_Prompt, 0);
            this.Controls.SetChildIndex(this.pole, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pole.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warunek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.faFakeText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
