/*
 * Dialog where the user picks an action on printouts (Blokada, Odblokowanie or Ustawienie), two
 * flags and a condition text, and every change is passed to a WarunekAutoPresenter. The form only
 * relays: control events call the presenter, and the presenter sets the form back through the
 * IWarunekAutoView members Init, Warunek and warunekTekstWlanczony. The order of the radio items
 * set in InitializeComponent fixes the index mapping used both when reading and when setting the
 * action.
 */
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Optima.Common.Procedure(ProcedureId.WarunekAutoGUIView)]
    [ViewAttribute(ViewId.WarunekAutoGUIView)]
    public class WarunekAutoView : OpForm, IWarunekAutoView
    {
        /// <summary>
        /// Created only by the three-argument constructor, and every event handler below calls
        /// through it.
        /// </summary>
        private WarunekAutoPresenter warAutoP;

        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpRadioGroup uxRodzajAkcji;
        private OpRadioGroupItem uxBlokadaRadio;
        private OpRadioGroupItem uxOdblokowanieRadio;
        private OpRadioGroupItem uxUstawienieRadio;
        private OpTextBox uxWarunek;
        private OpButton uxWykonaj;
        private OpButton uxAnuluj;
        private OpCheckBox uxUzytkownka;
        private OpCheckBox uxStandardowe;

        /// <summary>
        /// Builds the controls only, with no presenter attached, so warAutoP stays null.
        /// </summary>
        public WarunekAutoView()
        {
            InitializeComponent();
        }

        public WarunekAutoView(ViewContext context, IRepozytoriumWydrukow repozytorium, RodzajeWydrukow rodzajeWydr): base(context)
        {
            InitializeComponent();
            // The presenter is assigned before Init runs, so any handler raised while Init sets
            // the controls already finds warAutoP.
            warAutoP = new WarunekAutoPresenter(this, rodzajeWydr, repozytorium);
            warAutoP.Init();
        }

        private void uxWykonaj_Click(object sender, System.EventArgs e)
        {
            this.warAutoP.ustawWarunek();
        }

        private void uxStandardowe_CheckedChanged(object sender, EventArgs e)
        {
            this.warAutoP.zmienionoStandardowe(uxStandardowe.Checked);   
        }

        private void uxUzytkownka_CheckedChanged(object sender, EventArgs e)
        {
            this.warAutoP.zmienionoUzytkownia(uxUzytkownka.Checked);
        }

        private void uxRodzajAkcji_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Odblokowanie is the fallback for any index outside 0 to 2, such as -1 when nothing
            // is selected.
            AkcjaUstawianiaWarunkuAutoNaWydrukach akcja = AkcjaUstawianiaWarunkuAutoNaWydrukach.Odblokowanie;

            switch (uxRodzajAkcji.SelectedIndex)
            {
                case 0: akcja = AkcjaUstawianiaWarunkuAutoNaWydrukach.Blokada; break;
                case 1: akcja = AkcjaUstawianiaWarunkuAutoNaWydrukach.Odblokowanie; break;
                case 2: akcja = AkcjaUstawianiaWarunkuAutoNaWydrukach.Ustawienie; break;
            }
            this.warAutoP.zmienionoAkcje(akcja);
        }

        private void uxAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region IWarunekAutoView Members

        public string Warunek
        {
            get { return uxWarunek.Text; }
            set { uxWarunek.Text = value; }
        }


        public void warunekTekstWlanczony(bool enabled)
        {
            uxWarunek.Enabled = enabled;
        }

        /// <summary>
        /// Reverses the mapping in uxRodzajAkcji_SelectedIndexChanged, and an action other than the
        /// three listed leaves the selection unchanged. Setting the index and the check states can
        /// raise the change handlers above, which pass the values straight back to the presenter.
        /// </summary>
        public void Init(AkcjaUstawianiaWarunkuAutoNaWydrukach akcja, bool UstawiajStandardowe, bool UstawiajUzytkownika)
        {
            switch (akcja)
            {
                case AkcjaUstawianiaWarunkuAutoNaWydrukach.Blokada:
                    uxRodzajAkcji.SelectedIndex = 0;
                    break;
                case AkcjaUstawianiaWarunkuAutoNaWydrukach.Ustawienie:
                    uxRodzajAkcji.SelectedIndex = 2;
                    break;
                case AkcjaUstawianiaWarunkuAutoNaWydrukach.Odblokowanie:
                    uxRodzajAkcji.SelectedIndex = 1;
                    break;
            }

            uxStandardowe.Checked = UstawiajStandardowe;
            uxUzytkownka.Checked = UstawiajUzytkownika;

            // The condition text is always cleared, whatever action is chosen.
            uxWarunek.Text = "";
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Radio items are added in the order Blokada, Odblokowanie, Ustawienie, which gives the
        /// indexes 0, 1 and 2 that both switches above rely on. uxWykonaj is the accept button and
        /// uxAnuluj the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WarunekAutoView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource(this.components);
            this.uxUzytkownka = new OpCheckBox();
            this.uxStandardowe = new OpCheckBox();
            this.uxWarunek = new OpTextBox();
            this.uxRodzajAkcji = new OpRadioGroup();
            this.uxBlokadaRadio = new OpRadioGroupItem();
            this.uxOdblokowanieRadio = new OpRadioGroupItem();
            this.uxUstawienieRadio = new OpRadioGroupItem();
            this.uxWykonaj = new OpButton();
            this.uxAnuluj = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRodzajAkcji.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxUzytkownka
            // 
            resources.ApplyResources(this.uxUzytkownka, "uxUzytkownka");
            this.uxUzytkownka.Name = "uxUzytkownka";
            this.uxUzytkownka.Properties.Caption = resources.GetString("uxUzytkownka.Properties.Caption");
            this.uxUzytkownka.CheckedChanged += new System.EventHandler(this.uxUzytkownka_CheckedChanged);
            // 
            // uxStandardowe
            // 
            resources.ApplyResources(this.uxStandardowe, "uxStandardowe");
            this.uxStandardowe.Name = "uxStandardowe";
            this.uxStandardowe.Properties.Caption = resources.GetString("uxStandardowe.Properties.Caption");
            this.uxStandardowe.CheckedChanged += new System.EventHandler(this.uxStandardowe_CheckedChanged);
            // 
            // uxWarunek
            // 
            resources.ApplyResources(this.uxWarunek, "uxWarunek");
            this.uxWarunek.MenuManager = this.uxRibbon;
            this.uxWarunek.Name = "uxWarunek";
            // 
            // uxRodzajAkcji
            // 
            resources.ApplyResources(this.uxRodzajAkcji, "uxRodzajAkcji");
            this.uxRodzajAkcji.Name = "uxRodzajAkcji";
            this.uxRodzajAkcji.Properties.Appearance.Options.UseBackColor = true;
            this.uxRodzajAkcji.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxBlokadaRadio,
            this.uxOdblokowanieRadio,
            this.uxUstawienieRadio});
            this.uxRodzajAkcji.SelectedIndexChanged += new System.EventHandler(this.uxRodzajAkcji_SelectedIndexChanged);
            // 
            // uxBlokadaRadio
            // 
            resources.ApplyResources(this.uxBlokadaRadio, "uxBlokadaRadio");
            // 
            // uxOdblokowanieRadio
            // 
            resources.ApplyResources(this.uxOdblokowanieRadio, "uxOdblokowanieRadio");
            // 
            // uxUstawienieRadio
            // 
            resources.ApplyResources(this.uxUstawienieRadio, "uxUstawienieRadio");
            // 
            // uxWykonaj
            // 
            resources.ApplyResources(this.uxWykonaj, "uxWykonaj");
            this.uxWykonaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykonaj.ImageOptions.Image")));
            this.uxWykonaj.Name = "uxWykonaj";
            this.uxWykonaj.Click += new System.EventHandler(this.uxWykonaj_Click);
            // 
            // uxAnuluj
            // 
            resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
            this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
            this.uxAnuluj.Name = "uxAnuluj";
            this.uxAnuluj.Click += new System.EventHandler(this.uxAnuluj_Click);
            // 
            // WarunekAutoView
            // 
            this.AcceptButton = this.uxWykonaj;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxAnuluj;
            this.Controls.Add(this.uxWarunek);
            this.Controls.Add(this.uxUzytkownka);
            this.Controls.Add(this.uxStandardowe);
            this.Controls.Add(this.uxRodzajAkcji);
            this.Controls.Add(this.uxAnuluj);
            this.Controls.Add(this.uxWykonaj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "WarunekAutoView";
            this.Controls.SetChildIndex(this.uxWykonaj, 0);
            this.Controls.SetChildIndex(this.uxAnuluj, 0);
            this.Controls.SetChildIndex(this.uxRodzajAkcji, 0);
            this.Controls.SetChildIndex(this.uxStandardowe, 0);
            this.Controls.SetChildIndex(this.uxUzytkownka, 0);
            this.Controls.SetChildIndex(this.uxWarunek, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUzytkownka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRodzajAkcji.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Explicit IView members forward to the form's own Load event, Visible flag and Close, so
        /// code holding the form as IView reaches the same event, flag and method.
        /// </summary>
        event EventHandler IView.Load {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }
    }


}
