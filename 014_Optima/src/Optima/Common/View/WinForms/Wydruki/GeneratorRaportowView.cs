/*
 * Shows a grid of printout definitions and passes every user action (add, edit, delete, print,
 * e-mail, export) to a GeneratorRaportowPresenter, which in turn calls back through
 * IGeneratorRaportowView to open dialogs here. The context constructor copies the procedure id,
 * context id, dynamic variables and checked IDs from the arguments and creates the presenter. It
 * then hooks the list events, so InitializeComponent has to run first. Each row selection asks the
 * presenter for the current printout and rebuilds the print drop-down from it. The printer, PDF,
 * export and parameter dialogs write what the user picks back into the Wydruk and
 * UrzadzenieWydruku objects the presenter passes in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using OpGrid = Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.Wydruki;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Wydruki
{
    [Procedure(ProcedureId.GeneratorRaportow)]
    [View(ViewId.GeneratorWydrukow)]
    public class GeneratorRaportowView : OpForm, IGeneratorRaportowView
    {
        #region Pola

        /// <summary>
        /// Created only by the context constructor; the parameterless constructor leaves it null.
        /// </summary>
        private GeneratorRaportowPresenter presenter;
        /// <summary>
        /// Kept so TypOkna can read the window type requested by the caller.
        /// </summary>
        private PrintoutsContextEventArgs eventArgs;

        private ProcedureId ProceduraID;
        private Int32 Identyfikator;
        private IPrintView PrintView;
        private RodzajeWydrukow RodzajWydruku;

        /// <summary>
        /// Taken from the context arguments and passed on to the export-file dialog and to printout
        /// definition editing.
        /// </summary>
        private IDictionary<String, DynamicVariable> ZmienneDynamiczne = null;
        private IList<Object> Zaznaczenia = null;

        #endregion Pola

        #region Kontrolki

        private System.ComponentModel.IContainer components = null;
        private DXMenuItem uxDrukujGRListMenuItem;
        private DXMenuItem uxGRListCustomMenu_Wyslij;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpTabControl uxTabControl;
        private OpTabPage uxTabPage2;
        private OpListGrid uxList;
        private OpGrid.OpGridListView uxListView;
        private OpGridColumn Nazwa;
        private OpButton uxDodaj;
        private OpButton uxEdytuj;
        private OpButton uxUsun;
        private OpButton uxMail;
        private OpDropDownButton uxDrukuj;
        private OpPopupMenu uxDrukujGRListMenu;

        #endregion Kontrolki

        #region Konstruktory

        public GeneratorRaportowView()
            : base()
        {
            ZmienneDynamiczne = null;
            Zaznaczenia = null;

            InitializeComponent();
        }

        public GeneratorRaportowView(ViewContext context, PrintoutsContextEventArgs args, IPrintView PrintView) : base(context)
        {
            ZmienneDynamiczne = null;
            Zaznaczenia = null;
            InitializeComponent();

            eventArgs = args;

            // Each cast requires args to be an AnalysesAndPrintoutsContextEventArgs; any other
            // PrintoutsContextEventArgs throws InvalidCastException here.
            ProceduraID = ((AnalysesAndPrintoutsContextEventArgs)args).ProcedureID;
            Identyfikator = ((AnalysesAndPrintoutsContextEventArgs)args).ContextID;
            ZmienneDynamiczne = ((AnalysesAndPrintoutsContextEventArgs)args).DynamicVariables;
            Zaznaczenia = ((AnalysesAndPrintoutsContextEventArgs)args).CheckedIDs;
            RodzajWydruku = args.PrintoutsKinds;
            this.PrintView = PrintView;

            presenter = new GeneratorRaportowPresenter(this, args, new RepozytoriumWydrukow());

            // The grid's own add, edit and delete commands go through the same handlers as the
            // buttons, so focus restoring works the same for both.
            this.uxList.AddNewItem += new EventHandler<ListControlAddNewItemArgs>(uxDodaj_Click);
            this.uxList.EditItem += new EventHandler<ListControlEditItemArgs>(uxEdytuj_Click);
            this.uxList.DeleteSelectedItems += new EventHandler(uxUsun_Click);
            // Index 0 is the Drukuj item and index 1 the Wyślij item, in the order
            // InitializeComponent adds them to CustomMenuItems.
            this.uxListView.CustomMenuItems[0].Click += new EventHandler(uxGRListCustomMenu_Drukuj_Click);
            this.uxListView.CustomMenuItems[1].Click += new EventHandler(uxGRListCustomMenu_Wyslij_Click);
        }
        #endregion Konstruktory


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Replaces the literal captions set in InitializeComponent with resource strings.
            this.uxDrukujGRListMenuItem.Caption = Properties.Wydruki_Resources.Drukuj;
            this.uxGRListCustomMenu_Wyslij.Caption = Properties.Wydruki_Resources.Wyślij;
        }

        #region IGeneratorRaportowView


        public WydrukTypOkna TypOkna
        {
            get
            {
                return eventArgs.WindowType;
            }
        }

        /// <summary>
        /// Uses the dynamic variables and selections passed in, not the form's fields, and runs the
        /// printout under LogManager.StartOpenWait with a wait message.
        /// </summary>
        public void WykonajWydruk(Wydruk w, UrzadzenieWydruku u, IDictionary<String, DynamicVariable> ZmienneDynamiczne, IList<Object> Zaznaczenia, PrintoutsContextEventArgs args)
        {
            presenter.Context.LogManager.StartOpenWait(Properties.Wydruki_Resources.Wykonywanie_wydruku, () =>
                w.Wykonaj(u, ZmienneDynamiczne, Zaznaczenia, args.SavePrintoutCopyManager, args.ScriptRunnerInitializer, this.PrintView));
        }

        /// <summary>
        /// True only when the PDF file dialog ends with OK.
        /// </summary>
        public Boolean DialogPlikPDF(UrzadzenieWydruku u, Wydruk w)
        {
            WydrukiNarzedziaWinForms narzedzia = new WydrukiNarzedziaWinForms();
            var result = narzedzia.Urzadzenie_UstawPlikPDF(u, w);
            if (result != DialogResult.OK)
                return false;
            return true;
        }

        /// <summary>
        /// Fills the dialog from the printout first. On OK, the chosen printer name goes to the
        /// printout and a new printer-parameters object built from the dialog settings goes to the
        /// device. On cancel both stay unchanged.
        /// </summary>
        public Boolean DialogDrukarki(UrzadzenieWydruku u, Wydruk w)
        {
            PrintDialog pd = new PrintDialog();

            Urzadzenie_UstawPrinterPDialog(pd, w);

            if (pd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                w.Drukarka = pd.PrinterSettings.PrinterName;
                u.ParametryUrzadzenia.ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki(pd.PrinterSettings);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Passes the form's own dynamic variables and null as the last argument; true only on OK.
        /// </summary>
        public Boolean DialogPlikEksportu(UrzadzenieWydruku u, Wydruk w)
        {
            WydrukiNarzedziaWinForms narzedzia = new WydrukiNarzedziaWinForms();

            DialogResult result = narzedzia.Urzadzenie_UstawPlikEksportu(u.ParametryUrzadzenia.ParametryPlikuEksp, w, ZmienneDynamiczne, null);
            if (result != DialogResult.OK)
                return false;
            return true;
        }

        /// <summary>
        /// Keeps the Usuń button and the grid's built-in deletion enabled or disabled together.
        /// </summary>
        public void UsunEnabled(Boolean val)
        {
            uxUsun.Enabled = val;
            uxList.DeletingEnabled = val;
        }

        /// <summary>
        /// The handler stays attached only while EdytujDefinicje runs, so parameter requests during
        /// the edit open ParametryDynamiczneWydrukow. Removing with a new delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        public Object DialogEdycjaWydruku(Wydruk wydrukEdytowany, IDictionary<String, Object> parametryDodatkowe)
        {
            wydrukEdytowany.UstawParametryWydrukuEvent += new EventHandler<Wydruk.ParametryWydrukuEventArgs>(wydrukEdytowany_UstawParametryWydrukuEvent);
            var result = wydrukEdytowany.EdytujDefinicje(ZmienneDynamiczne, Zaznaczenia, this.PrintView, parametryDodatkowe);
            wydrukEdytowany.UstawParametryWydrukuEvent -= new EventHandler<Wydruk.ParametryWydrukuEventArgs>(wydrukEdytowany_UstawParametryWydrukuEvent);

            return result;
        }

        /// <summary>
        /// The dialog result is not used; a save reaches the presenter only through Zaakceptowano.
        /// The using block disposes the view once the dialog closes.
        /// </summary>
        public void DialogZapiszJako(List<ZestawWydrukow> list, Boolean standardowy, IRepozytoriumWydrukow repozytorium, ZestawWydrukow ZestawWzorcowy)
        {
            using (ListaZestawowView listaZestawowView = new ListaZestawowView(Context, list, standardowy, repozytorium, ZestawWzorcowy))
            {
                listaZestawowView.Zaakceptowano += new EventHandler(UsunNazweZestawu_Zaakceptowano);
                DialogResult result = Context.ViewManager.ShowDialog(this, listaZestawowView);
            }
        }

        /// <summary>
        /// True when the user answers the delete warning message positively.
        /// </summary>
        public Boolean DialogOstrzezenieUsun()
        {
            return Context.ViewManager.ShowMessage((OptimaMessageId)958).IsPositive();
        }
        #endregion IGeneratorRaportowView

        private void UsunNazweZestawu_Zaakceptowano(Object sender, EventArgs e)
        {
            // The sender is the ListaZestawowView that raised Zaakceptowano; its entered name and
            // chosen set go to the presenter.
            presenter.ZapisanoJako(((ListaZestawowView)sender).NazwaWydruku, ((ListaZestawowView)sender).WybranyZestaw);
        }

        #region Akcje

        public DataTable ListaWydrukowGenRap
        {
            get
            {
                // The as-cast returns null when the grid's data source is not a DataTable.
                return (this.uxList.DataSource as DataTable);
            }
            set
            {
                this.uxList.DataSource = value;
            }
        }

        public DataRow WybranyWiersz
        {
            get
            {
                // Direct cast, so the current grid item must be a DataRow.
                return (System.Data.DataRow)uxList.CurrentItem;
            }
        }

        private void uxGRListCustomMenu_Podglad_Click(Object sender, ItemClickEventArgs e)
        {
            presenter.Podglad();
        }

        private void uxGRListCustomMenu_DrukarkaDomyslna_Click(Object sender, ItemClickEventArgs e)
        {
            presenter.DrukarkaDomyslna();
        }

        private void uxGRListCustomMenu_DrukarkaInna_Click(Object sender, ItemClickEventArgs e)
        {
            presenter.DrukarkaInna();
        }

        private void uxGRListCustomMenu_EksportPlik_Click(Object sender, ItemClickEventArgs e)
        {
            // The format comes from the item's Tag, which GRListMenuFiller sets for each export
            // format.
            presenter.EksportPlik((UrzadzenieWydrukuFormatEksportu)e.Item.Tag);
        }

        #region Dodawanie usuwanie gridzie z definicjami wydruków

        private void uxGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Insert is tested first because the plain Insert branch would also match it.
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.Insert)
            {
                presenter.DodajZWzoraca();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Insert)
            {
                // Plain Insert goes through the click handler. That handler checks Ctrl again and
                // restores the focused row.
                uxDodaj_Click(null, null);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete goes through the click handler so the focus is clamped after removal.
                uxUsun_Click(null, null);
                e.Handled = true;
            }
        }
        
        private void uxDrukuj_Click(object sender, EventArgs e)
        {
            presenter.Drukuj();
        }
        private void uxMail_Click(object sender, EventArgs e)
        {
            presenter.WyslijEMailem();
        }

        private void uxDodaj_Click(object sender, EventArgs e)
        {
            // The focused row handle is saved before the presenter changes the list and restored
            // afterwards. Holding Ctrl while clicking adds from a template instead of a blank
            // definition.
            Int32 wiersz = uxListView.FocusedRowHandle;
            if ((ModifierKeys & Keys.Control) == Keys.Control)
                presenter.DodajZWzoraca();
            else
                presenter.Dodaj();
            uxListView.FocusedRowHandle = wiersz;
        }

        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            Int32 wiersz = uxListView.FocusedRowHandle;
            presenter.edytujDefinicjeWydruku();
            uxListView.FocusedRowHandle = wiersz;
        }

        private void uxUsun_Click(object sender, EventArgs e)
        {
            // If the saved position is past the end after deletion, focus moves to the last row.
            // Example: 5 rows with handle 4 deleted leaves RowCount 4, and 4 >= 4 gives 3. An
            // emptied list gives -1.
            Int32 wiersz = uxListView.FocusedRowHandle;
            presenter.UsunBiezacyWydruk();
            if (wiersz >= uxListView.RowCount)
                uxListView.FocusedRowHandle = uxListView.RowCount - 1;
            else
                uxListView.FocusedRowHandle = wiersz;
        }

        private void uxCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Column 1 of each row must hold a Boolean. False rows are drawn dark blue and italic,
        /// keeping any existing font style. True rows turn green only in supervisor mode and
        /// otherwise keep the default look.
        /// </summary>
        private void uxListView_RowStyle(object sender, OpGrid.ListRowStyleEventArgs e)
        {
            var appearance = new DevExpress.Utils.AppearanceObject();
            DataRow row = (DataRow)DataRowHelper.ConvertToDataRow(e.Item);
            if (!(Boolean)row[1])
            {
                appearance.ForeColor = Color.FromArgb(0,0,150);
                appearance.Font = new Font(appearance.Font, FontStyle.Italic | appearance.Font.Style);
            }
            else
            {
                if (presenter.Context.SupervisorMode)
                    appearance.ForeColor = Color.FromArgb(0, 150, 0);
            }

            e.Style = new ListRowStyle(appearance);
        }

        #endregion Akcje

        #region Metody pomocnicze

        /// <summary>
        /// Rebuilt on every selection. With no current printout the menu stays empty. Otherwise it
        /// holds preview, the default printer (its name appended to the caption), another printer,
        /// and an export submenu with one item per supported format.
        /// </summary>
        private void GRListMenuFiller(Wydruk w)
        {
            uxDrukujGRListMenu.ClearLinksAndItems();

            if (w == null)
                return;
            uxDrukujGRListMenu.AddItem(Properties.Wydruki_Resources.Podgląd,new DevExpress.XtraBars.ItemClickEventHandler(uxGRListCustomMenu_Podglad_Click));
            uxDrukujGRListMenu.AddItem(Properties.Wydruki_Resources.UrzadzenieWydruku_Drukarka + " " + w.DrukarkaDomyslna, new DevExpress.XtraBars.ItemClickEventHandler(uxGRListCustomMenu_DrukarkaDomyslna_Click));
            uxDrukujGRListMenu.AddItem(Properties.Wydruki_Resources.UrzadzenieWydruku_Drukarka_inna_dot3, new DevExpress.XtraBars.ItemClickEventHandler(uxGRListCustomMenu_DrukarkaInna_Click));
            var uxEksportPlikGRListSubMenu = uxDrukujGRListMenu.AddSubItem(Properties.Wydruki_Resources.Eksport_do_pliku);
            foreach (UrzadzenieWydrukuFormatEksportu format in w.ObslugiwaneFormatyEksportu)
            {
                // Every format item goes to the same handler, which passes the item's format, kept
                // in its Tag, to the presenter.
                uxEksportPlikGRListSubMenu.AddItem(UrzadzenieWydruku.NazwaFormatuEksportu(format), new DevExpress.XtraBars.ItemClickEventHandler(uxGRListCustomMenu_EksportPlik_Click)).Tag = format;
            }
        }

        /// <summary>
        /// Negative margins leave the dialog's default margins. Duplex.Default leaves the printer's
        /// duplex setting untouched.
        /// </summary>
        private void Urzadzenie_UstawPrinterPDialog(PrintDialog pd, Wydruk w)
        {
            pd.PrinterSettings.PrinterName = w.Drukarka;
            pd.PrinterSettings.Copies = w.IloscKopii;
            pd.PrinterSettings.Collate = w.SortujKopie;
            if (w.MarginesL >= 0)
                pd.PrinterSettings.DefaultPageSettings.Margins.Left = w.MarginesL;
            if (w.MarginesG >= 0)
                pd.PrinterSettings.DefaultPageSettings.Margins.Top = w.MarginesG;
            if (w.Duplex != Duplex.Default)
            {
                pd.PrinterSettings.Duplex = w.Duplex;
            }
        }

        private void wydrukEdytowany_UstawParametryWydrukuEvent(Object sender, Wydruk.ParametryWydrukuEventArgs e)
        {
            // Shows the parameter dialog modally and reports whether it ended with OK through
            // e.Wynik, which the printout reads after the event. The using block disposes the
            // dialog.
            using (ParametryDynamiczneWydrukow parDynView = new ParametryDynamiczneWydrukow(Context, e.Wydruk, e.ParametryDynamiczne, e.ZmienneDynamiczne, e.Zaznaczenia))
            {
                parDynView.ShowDialog();
                e.Wynik = (parDynView.DialogResult == DialogResult.OK);
            }
        }
        #endregion Metody pomocnicze

        #region Events

        private void uxListView_ItemSelected(object sender, EventArgs e)
        {
            // The presenter is told of the selection first, so the printout it then returns is the
            // current one used to fill the menu.
            presenter.ZaznaczonoElement();
            GRListMenuFiller(presenter.PobierzBiezacyWydruk());
        }

        private void uxListView_DoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Hit-tests the current mouse position converted to grid coordinates. Only
            // double-clicks on a row or cell start editing; headers and empty space are ignored.
            Point pt = uxListView.GridControl.PointToClient(Control.MousePosition);
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = uxListView.CalcHitInfo(pt);
            if (info.InRow || info.InRowCell)
            {
                uxEdytuj_Click(null, null);
            }
        }

        #endregion Events

        void uxGRListCustomMenu_Drukuj_Click(object sender, EventArgs e)
        {
            presenter.Drukuj();
        }

        void uxGRListCustomMenu_Wyslij_Click(object sender, EventArgs e)
        {
            presenter.WyslijEMailem();
        }

        private void uxListView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // Separate ifs. Enter edits, and F2 and F3 match the shortcuts of the Drukuj and
            // Wyślij context-menu items.
            if (e.KeyCode == Keys.Enter)
            {
                presenter.edytujDefinicjeWydruku();
            }
            if (e.KeyCode == Keys.F2)
            {
                presenter.Drukuj();
            }
            if (e.KeyCode == Keys.F3)
            {
                presenter.WyslijEMailem();
            }
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components, then lets the base form dispose the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(GeneratorRaportowView));
            this.uxDrukujGRListMenuItem = new DevExpress.Utils.Menu.DXMenuItem();
            this.uxGRListCustomMenu_Wyslij = new DevExpress.Utils.Menu.DXMenuItem();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxListView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxMail = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsun = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxEdytuj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDodaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDrukuj = new OpDropDownButton();
            this.uxDrukujGRListMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukujGRListMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTabControl, resources.GetString("uxTabControl.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxMail, resources.GetString("uxMail.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDrukuj, resources.GetString("uxDrukuj.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 8;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.CausesValidation = false;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage2;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage2});
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxList);
            this.uxTabPage2.Name = "uxTabPage2";
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            // 
            // uxList
            // 
            this.uxList.ContainerControl = this;
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.MainView = this.uxListView;
            this.uxList.MenuManager = this.uxRibbon;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxListView});
            this.uxList.ItemSelected += new System.EventHandler(this.uxListView_ItemSelected);
            this.uxList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxGrid_KeyDown);
            this.uxList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxListView_DoubleClick);
            // 
            // uxListView
            // 
            this.uxListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Nazwa});
            // 
            // uxDrukujGRListMenuItem
            // 
            this.uxDrukujGRListMenuItem.BeginGroup = false;
            this.uxDrukujGRListMenuItem.Caption = "Drukuj";
            this.uxDrukujGRListMenuItem.Enabled = true;
            this.uxDrukujGRListMenuItem.IsRightToLeft = false;
            this.uxDrukujGRListMenuItem.Owner = null;
            this.uxDrukujGRListMenuItem.Priority = DevExpress.Utils.Menu.DXMenuItemPriority.Normal;
            this.uxDrukujGRListMenuItem.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.uxDrukujGRListMenuItem.SuperTip = null;
            this.uxDrukujGRListMenuItem.SvgImage = null;
            this.uxDrukujGRListMenuItem.Tag = null;
            this.uxDrukujGRListMenuItem.Visible = true;
            // 
            // uxGRListCustomMenu_Wyslij
            // 
            this.uxGRListCustomMenu_Wyslij.BeginGroup = false;
            this.uxGRListCustomMenu_Wyslij.Caption = "Wyślij";
            this.uxGRListCustomMenu_Wyslij.Enabled = true;
            this.uxGRListCustomMenu_Wyslij.IsRightToLeft = false;
            this.uxGRListCustomMenu_Wyslij.Owner = null;
            this.uxGRListCustomMenu_Wyslij.Priority = DevExpress.Utils.Menu.DXMenuItemPriority.Normal;
            this.uxGRListCustomMenu_Wyslij.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.uxGRListCustomMenu_Wyslij.SuperTip = null;
            this.uxGRListCustomMenu_Wyslij.SvgImage = null;
            this.uxGRListCustomMenu_Wyslij.Tag = null;
            this.uxGRListCustomMenu_Wyslij.Visible = true;
            this.uxListView.CustomMenuItems.Add(this.uxDrukujGRListMenuItem);
            this.uxListView.CustomMenuItems.Add(this.uxGRListCustomMenu_Wyslij);
            this.uxListView.GridControl = this.uxList;
            this.uxListView.Name = "opGridListView1";
            this.uxListView.OptionsBehavior.AllowAcceptRows = false;
            this.uxListView.OptionsBehavior.AllowAddSerial = false;
            this.uxListView.OptionsBehavior.AllowSelectRows = false;
            this.uxListView.OptionsCustomization.AllowGroup = false;
            this.uxListView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.uxListView.OptionsFilter.AllowMRUFilterList = false;
            this.uxListView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxListView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxListView.OptionsView.ColumnAutoWidth = true;
            this.uxListView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.uxListView.OptionsView.ShowGroupPanel = false;
            this.uxListView.RowStyle += new System.EventHandler<Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs>(this.uxListView_RowStyle);
            this.uxListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxListView_KeyUp);
            // 
            // Nazwa
            // 
            resources.ApplyResources(this.Nazwa, "Nazwa");
            this.Nazwa.FieldName = "Nazwa";
            this.Nazwa.Name = "Nazwa";
            this.Nazwa.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.Nazwa.OptionsColumn.ReadOnly = true;
            this.Nazwa.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("Nazwa.Summary"))))});
            this.Nazwa.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // uxMail
            // 
            resources.ApplyResources(this.uxMail, "uxMail");
            this.uxMail.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxMail.ImageOptions.Image")));
            this.uxMail.Name = "uxMail";
            this.uxMail.Click += new System.EventHandler(this.uxMail_Click);
            // 
            // uxUsun
            // 
            resources.ApplyResources(this.uxUsun, "uxUsun");
            this.uxUsun.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsun.ImageOptions.Image")));
            this.uxUsun.Name = "uxUsun";
            this.uxUsun.Click += new System.EventHandler(this.uxUsun_Click);
            // 
            // uxEdytuj
            // 
            resources.ApplyResources(this.uxEdytuj, "uxEdytuj");
            this.uxEdytuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdytuj.ImageOptions.Image")));
            this.uxEdytuj.Name = "uxEdytuj";
            this.uxEdytuj.Click += new System.EventHandler(this.uxEdytuj_Click);
            // 
            // uxDodaj
            // 
            resources.ApplyResources(this.uxDodaj, "uxDodaj");
            this.uxDodaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodaj.ImageOptions.Image")));
            this.uxDodaj.Name = "uxDodaj";
            this.uxDodaj.Click += new System.EventHandler(this.uxDodaj_Click);
            // 
            // uxDrukuj
            // 
            resources.ApplyResources(this.uxDrukuj, "uxDrukuj");
            this.uxDrukuj.DropDownControl = this.uxDrukujGRListMenu;
            ((DevExpress.XtraEditors.SimpleButton)this.uxDrukuj).ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDrukuj.ImageOptions.Image")));
            this.uxDrukuj.Name = "uxDrukuj";
            this.uxDrukuj.Click += new System.EventHandler(this.uxDrukuj_Click);
            // 
            // uxDrukujGRListMenu
            // 
            this.uxDrukujGRListMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukujGRListMenu.Ribbon = this.uxRibbon;
            // 
            // GeneratorRaportowView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxDrukuj);
            this.Controls.Add(this.uxDodaj);
            this.Controls.Add(this.uxEdytuj);
            this.Controls.Add(this.uxUsun);
            this.Controls.Add(this.uxMail);
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "GeneratorRaportowView";
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxMail, 0);
            this.Controls.SetChildIndex(this.uxUsun, 0);
            this.Controls.SetChildIndex(this.uxEdytuj, 0);
            this.Controls.SetChildIndex(this.uxDodaj, 0);
            this.Controls.SetChildIndex(this.uxDrukuj, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukujGRListMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
