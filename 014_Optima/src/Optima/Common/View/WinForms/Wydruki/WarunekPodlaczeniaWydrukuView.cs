/*
 * Lets the user edit the text of a connection condition for either a single printout or a printout
 * set, with one instance serving both cases. One of the two Init overloads records which case
 * applies, hands the object and repository to the presenter, stores the dynamic variables and
 * selections, and attaches the context menu. ladujDane copies the stored condition into the text
 * area, and OnSave has the presenter save it before the base save runs. The context menu opens
 * modal helper dialogs that receive the current text and selection; when one is saved and closed,
 * its output text replaces the whole condition and the caret moves to the position it reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Optima.Common;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Procedure(ProcedureId.KdrWarunekPodlaczeniaWydruku)]
    [View(ViewId.KdrWarunekPodlaczeniaWydruku)]
    public class WarunekPodlaczeniaWydrukuView : OpEditForm, IWarunekPodlaczenia
    {
        #region Pola

        /// <summary>
        /// Created only by the ViewContext constructor; the parameterless designer constructor
        /// leaves it null.
        /// </summary>
        private WarunekPodlaczeniaPresener mPresenter;
        private PodlaczenieWydruku mPW;
        private PodlaczenieZestawuWydrukow mPZ;
        /// <summary>
        /// When true, mPZ is the source and mPW is ignored; each Init overload sets this flag and
        /// only its own object field.
        /// </summary>
        private bool _Zestaw;
        /// <summary>
        /// Passed to every helper dialog opened from the context menu so they can offer these
        /// variables.
        /// </summary>
        private IDictionary<string, DynamicVariable> mZmienneDynamiczne;
        private IList<object> mZaznaczenia;
        private bool zamknieteOkno;
        /// <summary>
        /// Caret position for the next activation; OnActivated uses it only when it is 0 or more
        /// and then resets it to -1.
        /// </summary>
        private int sPozycja = -1;

        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxWarunek_Prompt;
        private OpTextArea uxWarunek;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Nie używać! - tylko do VS designera
        /// </summary>
        public WarunekPodlaczeniaWydrukuView() 
        {
            InitializeComponent();
        }
        public WarunekPodlaczeniaWydrukuView(ViewContext context)
            : base(context)
        {
            InitializeComponent();

            // The presenter is given this view first and only then attached to the base form.
            mPresenter = new WarunekPodlaczeniaPresener(this);
            AttachPresenter(mPresenter);
        }

        #endregion

        #region IWarunekPodlaczenia implementation


        /// <summary>
        /// Single-printout variant: clears _Zestaw so that ladujDane reads mPW.
        /// </summary>
        public void Init(PodlaczenieWydruku pw, IRepozytoriumWydrukow rw, IDictionary<string, DynamicVariable> ZmienneDynamiczne, IList<object> Zaznaczenia)
        {
            _Zestaw = false;
            Text = Wydruki_Resources.Edytuj_warunek_podłączenia_wydruku;
            mPW = pw;
            mPresenter.Init(pw, rw);
            mZmienneDynamiczne = ZmienneDynamiczne;
            mZaznaczenia = Zaznaczenia;

            // A new context menu is built and assigned on every Init call, replacing any earlier
            // one.
            CreateContextMenu(uxWarunek);
        }

        /// <summary>
        /// Printout-set variant: sets _Zestaw so that ladujDane reads mPZ.
        /// </summary>
        public void Init(PodlaczenieZestawuWydrukow pz, IRepozytoriumWydrukow rw, IDictionary<string, DynamicVariable> ZmienneDynamiczne, IList<object> Zaznaczenia)
        {
            _Zestaw = true;
            Text = Wydruki_Resources.Edytuj_warunek_podłączenia_zestawu;
            mPZ = pz;
            mPresenter.Init(pz, rw);
            mZmienneDynamiczne = ZmienneDynamiczne;
            mZaznaczenia = Zaznaczenia;

            CreateContextMenu(uxWarunek);
        }

        public void KomunikatBlokadaEdycji(string Operator)
        {
            ViewManager.ShowMessage(OptimaMessageId.DefinicjaZablokowana);
        }

        public void BladBlokadaEdycji(string Operator)
        {
            ViewManager.ShowMessage(MessageType.Error, string.Format(Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Może_go_edytować_ten_operator_lub_administrator, Operator));
        }

        /// <summary>
        /// Returns true only for OK or Yes; any other answer, such as No or Cancel, gives false.
        /// </summary>
        public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            System.Windows.Forms.DialogResult rv = ViewManager.ShowMessage(MessageType.Question, string.Format(Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Administrator_może_go_edytować_ale_operator_0_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian, Operator));
            if (rv == System.Windows.Forms.DialogResult.OK || rv == System.Windows.Forms.DialogResult.Yes)
                return true;
            else
                return false;
        }

        public bool ZamknieteOkno
        {
            get { return zamknieteOkno; }
            set { zamknieteOkno = value; }
        }
        /// <summary>
        /// When ZamknieteOkno was set before the form appeared, the form closes immediately after
        /// the base Shown handling.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ZamknieteOkno)
                Close();
        }
        /// <summary>
        /// The text is assigned before change tracking is enabled, so the tracker starts from the
        /// loaded condition.
        /// </summary>
        public void ladujDane()
        {
            if (_Zestaw)
                Warunek = mPZ.Warunek;
            else
                Warunek = mPW.Warunek;

            //inicjujemy change tracker
            uxChangeTrackingProvider.SetTrackChanges(uxWarunek, true);
        }

        /// <summary>
        /// The presenter saves the condition first; the base save then handles requestClose.
        /// </summary>
        protected override bool OnSave(bool requestClose)
        {
            mPresenter.ZapiszWarunek();

            return base.OnSave(requestClose);
        }

        public string Warunek
        {
            get { return uxWarunek.Text; }
            set { uxWarunek.Text = value; }
        }

        /// <summary>
        /// True only when DialogResult is OK, which the save button sets in InitializeComponent.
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

        #endregion IWarunekPodlaczenia implementation

        #region Operacje na menu kontekstowym

        /// <summary>
        /// Adds three items: variable (Ctrl+Z), expression (Ctrl+W) and system function (Ctrl+F),
        /// each opening a modal helper dialog.
        /// </summary>
        private void CreateContextMenu(OpTextArea warunek)
        {
            System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
            warunek.ContextMenu = cm;

            System.Windows.Forms.MenuItem miVariable = new System.Windows.Forms.MenuItem(Wydruki_Resources.Wstaw_zmienną_warunku);
            miVariable.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            miVariable.Click += WstawZmienna_Click;
            warunek.ContextMenu.MenuItems.Add(miVariable);

            System.Windows.Forms.MenuItem miFormula = new System.Windows.Forms.MenuItem(Wydruki_Resources.Wstawedytuj_wyrażenie);
            miFormula.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
            miFormula.Click += WstawDodajWyrazenie_Click;
            warunek.ContextMenu.MenuItems.Add(miFormula);

            System.Windows.Forms.MenuItem miFunc = new System.Windows.Forms.MenuItem(Wydruki_Resources.Wstawedytuj_funkcję_systemową);
            miFunc.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            miFunc.Click += WstawFunkcjeSystemowa_Click;
            warunek.ContextMenu.MenuItems.Add(miFunc);
        }

        /// <summary>
        /// Gets the edited text box through the menu's SourceControl, passes its text and selection
        /// to the dialog, and copies the dialog's adjusted selection back so the text box
        /// highlights the fragment to be replaced.
        /// </summary>
        private void WstawZmienna_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem mi = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu cm = (System.Windows.Forms.ContextMenu)mi.Parent;
            TextBoxMaskBox textMask = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox text = textMask;
            DodanieOdwolaniaDoZmiennejDynamicznejView view = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, this.mZmienneDynamiczne,false);
            view.ZaznaczonyTekst(text.Text, text.SelectionStart, text.SelectionLength);
            text.SelectionStart = view.PoczatekZaznaczenia;
            text.SelectionLength = view.DlugoscZaznaczenia;
            // SetTextZmiennej runs only after the dialog is both saved and closed.
            view.Saved += SavedFilter.OnSavedAndClosed(SetTextZmiennej);

            Context.ViewManager.ShowModal(this, view);
        }

        /// <summary>
        /// Writes the result into uxWarunek itself, not into the control the menu was opened on.
        /// </summary>
        private void SetTextZmiennej(object sender, EventArgs e)
        {
            DodanieOdwolaniaDoZmiennejDynamicznejView oView = (DodanieOdwolaniaDoZmiennejDynamicznejView)sender;
            SetText(uxWarunek, oView);

        }

        /// <summary>
        /// Follows the same steps as WstawZmienna_Click, but also passes mZaznaczenia to the
        /// function or procedure dialog.
        /// </summary>
        private void WstawFunkcjeSystemowa_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem mi = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu cm = (System.Windows.Forms.ContextMenu)mi.Parent;
            TextBoxMaskBox textMask = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox text = textMask;
            DodanieOdwolaniaDoFunkcjiLubProceduryView view = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, this.mZmienneDynamiczne, this.mZaznaczenia,false);
            view.ZaznaczonyTekst(text.Text, text.SelectionStart, text.SelectionLength);
            text.SelectionStart = view.PoczatekZaznaczenia;
            text.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(SetTextFunkcji);

            Context.ViewManager.ShowModal(this, view);
        }

        private void SetTextFunkcji(object sender, EventArgs e)
        {
            DodanieOdwolaniaDoFunkcjiLubProceduryView oView = (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender;
            SetText(uxWarunek, oView);

        }

        /// <summary>
        /// Unlike the other two handlers, this reads the selection from uxWarunek directly and also
        /// passes the full text to the builder's constructor.
        /// </summary>
        private void WstawDodajWyrazenie_Click(object sender, EventArgs e)
        {
            KreatorWyrazenView kwvWyrazenie = new KreatorWyrazenView(Context, mZmienneDynamiczne, mZaznaczenia, false, uxWarunek.Text);

            //zaznaczamy tekst, żeby dodać wyrażenie w zaznaczonym kawałku tekstu
            kwvWyrazenie.ZaznaczonyTekst(uxWarunek.Text, uxWarunek.SelectionStart, uxWarunek.SelectionLength);
            uxWarunek.SelectionStart = kwvWyrazenie.PoczatekZaznaczenia;
            uxWarunek.SelectionLength = kwvWyrazenie.DlugoscZaznaczenia;
            kwvWyrazenie.Saved += SavedFilter.OnSavedAndClosed(SetTextWyrazenia);

            Context.ViewManager.ShowModal(this, kwvWyrazenie);
        }

        private void SetTextWyrazenia(object sender, EventArgs e)
        {
            KreatorWyrazenView okwView = (KreatorWyrazenView)sender;
            SetText(uxWarunek, okwView);

        }

        /// <summary>
        /// Clears the selection, replaces the whole text with the dialog output, then places the
        /// caret. For example, output "A AND B" with PozycjaKursora 7 leaves the caret at the end.
        /// </summary>
        void SetText(OpTextArea OTA, IWstawEdytujTekst iSet)
        {
            OTA.SelectionLength = 0;
            OTA.Text = iSet.TekstWyjsciowy;
            OTA.SelectionStart = iSet.PozycjaKursora;
            OTA.ScrollToCaret();
        }
        #endregion Operacje na menu kontekstowym

        #region Przesuwanie kursora do początku tekstu podczas zaczytywania

        /// <summary>
        /// On every activation, the text area gets focus and an empty selection at sPozycja, or at
        /// 0 when sPozycja is -1. For example, with sPozycja 5 the caret goes to 5 once, and later
        /// activations go to 0.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            uxWarunek.Focus();
            if (sPozycja >= 0)
                uxWarunek.SelectionStart = sPozycja;
            else
                uxWarunek.SelectionStart = 0;

            uxWarunek.SelectionLength = 0;

            sPozycja = -1;
            uxWarunek.ScrollToCaret();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives the save button a DialogResult of OK, hides the ribbon tools page and makes the
        /// designed size the minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WarunekPodlaczeniaWydrukuView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource(this.components);
            this.uxWarunek = new OpTextArea();
            this.uxWarunek_Prompt = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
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
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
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
            // WarunekPodlaczeniaWydrukuView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWarunek);
            this.Controls.Add(this.uxWarunek_Prompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "WarunekPodlaczeniaWydrukuView";
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxWarunek_Prompt, 0);
            this.Controls.SetChildIndex(this.uxWarunek, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWarunek.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
