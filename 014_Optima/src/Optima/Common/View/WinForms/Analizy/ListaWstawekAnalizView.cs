/*
 * Shows the list of analysis inserts in a grid with name and version columns, sorted by name, plus
 * two check boxes that choose whether standard and user inserts are listed. The context
 * constructor builds the presenter. Init then hands the selection, the dynamic variables and the
 * filter flags to it and enables the Ctrl+Plus shortcut. That shortcut opens the edit view in
 * clone mode, seeded from the focused row, and refreshes the grid after a save. The check box
 * handlers forward each change to the presenter and keep at least one filter switched on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Common;
using DevExpress.XtraGrid;
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Lista definicji wstawek z analizami
    /// </summary>
    [View(ViewId.ListaWstawekAnaliz)]
    [Procedure(ProcedureId.ListaWstawekAnaliz)]
    public class ListaWstawekAnalizView : OpListForm, IListaWstawekAnalizView
    {

        #region Pola prywatne

        /// <summary>
        /// Prezenter
        /// </summary>
        private ListaWstawekAnalizPresenter presenter;

        /// <summary>
        ///  Wyszukiwanie w dostepnych standardowych wstawek
        /// </summary>
        private bool wyswietlajAnalizyStandardowe;

        /// <summary>
        ///  Wyszukiwanie w wstawkach uzytkownika
        /// </summary>
        private bool wyswietlajAnalizyUzytkownika;

        /// <summary>
        /// Zmienne dynamiczne
        /// </summary>
        private IDictionary<string, DynamicVariable> zmienneDynamiczne;

        /// <summary>
        /// Aktualnie zaznaczone obiekty
        /// </summary>
        private IList<object> zaznaczeniaObiektow;

        /// <summary>
        /// Container dla kontrolek
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Kontrolki

        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpListGrid uxList;
        private OpGridListView uxList_GridView;
        /// <summary>
        /// Bound to the AnW_Nazwa field; it is also the grid's default ascending sort column.
        /// </summary>
        private OpGridColumn uxList_Nazwa;
        private OpGridColumn uxList_Wersja;
        /// <summary>
        /// The insert, change and delete buttons are handed to the base list form as AddButton,
        /// EditButton and DeleteButton; this class attaches no click handlers to them.
        /// </summary>
        private OpButton uxInsert;
        private OpButton uxChange;
        private OpButton uxDelete;
        /// <summary>
        /// These two check boxes are kept from both being cleared by their CheckedChanged handlers.
        /// </summary>
        private OpCheckBox uxPokazStandardowe;
        private OpCheckBox uxPokazUzytkownika;

        #endregion


        #region Konstruktory

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ListaWstawekAnalizView()
        {
            this.presenter = null;
            this.wyswietlajAnalizyStandardowe = false;
            this.wyswietlajAnalizyUzytkownika = false;
            this.components = null;

            InitializeComponent();
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context"></param>
        public ListaWstawekAnalizView(ViewContext context)
            : base(context)
        {
            // These are already the field defaults; the reset only makes the starting state
            // explicit.
            this.presenter = null;
            this.wyswietlajAnalizyStandardowe = false;
            this.wyswietlajAnalizyUzytkownika = false;
            this.components = null;

            InitializeComponent();

            // The presenter is created only after InitializeComponent, so the view it receives
            // already has its controls built.
            this.presenter = new ListaWstawekAnalizPresenter(this);
            AttachPresenter(this.presenter);
        }

        #endregion

        #region Implementacja IListaWstawekAnalizView

        /// <summary>
        /// Inicjalizacja widoku
        /// </summary>
        /// <param name="wyswietlajAnalizyStandardowe"></param>
        /// <param name="wyswietlajAnalizyUzytkownika"></param>
        /// <param name="zmienneDynamiczne"></param>
        /// <param name="zaznaczenia"></param>
        public void Init(bool wyswietlajAnalizyStandardowe, bool wyswietlajAnalizyUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
        {
            this.zaznaczeniaObiektow = zaznaczenia;
            this.zmienneDynamiczne = zmienneDynamiczne;
            this.wyswietlajAnalizyStandardowe = wyswietlajAnalizyStandardowe;
            this.wyswietlajAnalizyUzytkownika = wyswietlajAnalizyUzytkownika;
            // Setting Checked can raise the CheckedChanged handlers, which write the flags into
            // the presenter before presenter.Init receives them again.
            this.uxPokazStandardowe.Checked = wyswietlajAnalizyStandardowe;
            this.uxPokazUzytkownika.Checked = wyswietlajAnalizyUzytkownika;
            this.presenter.Init(this.wyswietlajAnalizyStandardowe, this.wyswietlajAnalizyUzytkownika, this.zmienneDynamiczne, this.zaznaczeniaObiektow);
            // Each call to Init adds one more KeyUp subscription, so Init should run once per
            // view, or Ctrl+Plus would open the editor once per subscription.
            this.KeyUp += new KeyEventHandler(ListaWstawekAnalizView_KeyUp);
        }

        #endregion

        #region Obsluga wydarzen kontrolek

        /// <summary>
        /// Utworzenie nowej wstawki jako kopii istniejacej
        /// </summary>
        /// <param name="wlasnaAnaliza">Znacznik przekazywany do nowej wstawki</param>
        /// <param name="nazwa">Nazwa wstawki</param>
        private void Create(bool wlasnaAnaliza, string nazwa)
        {
            // A new repository instance is created for every copy.
            var nowaWstawkaAnalizy = new WstawkaAnalizy(wlasnaAnaliza, nazwa, new RepozytoriumAnaliz());

            var edycjaWstawkiAnalizyView = new EdycjaWstawkiAnalizyView(this.Context);
            edycjaWstawkiAnalizyView.Init(nowaWstawkaAnalizy, this.zmienneDynamiczne, this.zaznaczeniaObiektow);
            // Clone stays true only while the modal editor is open; ShowModal blocks until that
            // window closes, and the flag is then cleared.
            edycjaWstawkiAnalizyView.Clone = true;
            // Refreshes the list after each save so the new copy appears in it.
            edycjaWstawkiAnalizyView.Saved += delegate (object sender, SavedEventArgs e)
            {
                this.uxList.RefreshData();
            };
            // Otwieranie okna roboczego
            Context.ViewManager.ShowModal(this, edycjaWstawkiAnalizyView);
            edycjaWstawkiAnalizyView.Clone = false;
        }

        private void ListaWstawekAnalizView_KeyUp(object sender, KeyEventArgs e)
        {
            DevExpress.XtraGrid.GridControl grid = uxList;
            GridView view = (GridView)grid.FocusedView;
            // The handle is negative when no data row has focus, for example in an empty grid, so
            // the shortcut then does nothing.
            int indexZaznObiektu = view.FocusedRowHandle;

            if (indexZaznObiektu >= 0)
            {
                // Control.ModifierKeys reads the live modifier state, and Keys.Add is the numeric
                // keypad plus key, so Ctrl has to be held while that key is released.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.Add)   //ctrl + "+"
                {
                    DataRow wiersz = view.GetDataRow(indexZaznObiektu);
                    if (wiersz == null)
                        return;

                    string standard = wiersz["AnW_Standardowa"].ToString();
                    bool wlasna = false;
                    // wlasna becomes true only for the exact text "1"; "0", any other value, or a
                    // database null (whose ToString is an empty string) gives false.
                    if (standard == "1")
                        wlasna = true;


                    // The copy takes the source row's name; the edit view decides what is finally
                    // saved.
                    Create(wlasna, wiersz["AnW_Nazwa"].ToString());  
                }
            }
        }

        private void uxPokazStandardowe_CheckedChanged(object sender, System.EventArgs e)
        {
            // The new state goes to the presenter before the at-least-one rule is applied.
            presenter.WyswietlajWstawkiStandardowe = this.uxPokazStandardowe.Checked;
            // Wyswietlanie wstawek uzytkownika nie moze byc wylaczone jezeli wyswietlanie wstawek standartowych tez nie bedzie wybrane
            if (uxPokazStandardowe.Checked == false && uxPokazUzytkownika.Checked == false)
            {
                // Checking the other box raises its handler, which passes true to the presenter.
                // Its own test then sees one box checked and stops, so the handlers do not loop.
                uxPokazUzytkownika.Checked = true;
            }
        }

        private void uxPokazUzytkownika_CheckedChanged(object sender, System.EventArgs e)
        {
            presenter.WyswietlajWstawkiUzytkownika = this.uxPokazUzytkownika.Checked;
            // Wyswietlanie wstawek standartowych nie moze byc wylaczone jezeli wyswietlanie wstawek uzytkownika tez nie bedzie wybrane
            if (uxPokazStandardowe.Checked == false && uxPokazUzytkownika.Checked == false)
            {
                // Mirrors the standard box's rule: clearing both boxes turns the standard box back
                // on through its own handler.
                uxPokazStandardowe.Checked = true;
            }
        }

        /// <summary>
        /// Wyroznienie kolorem wierszy, w ktorych pierwsza kolumna jest rozna od 1
        /// </summary>
        /// <param name="sender">Obiekt</param>
        /// <param name="e">Parametry</param>
        private void PhraseListGrid_RowStyle(object sender, ListRowStyleEventArgs e)
        {
            DataRow row = (DataRow)DataRowHelper.ConvertToDataRow(e.Item);
            // Only the row's first column is tested; rows where it equals 1 keep the default look.
            if (Convert.ToInt32(row[0]) != 1)
            {
                AppearanceObject appearanceObject = new AppearanceObject();
                appearanceObject.ForeColor = Color.FromArgb(0, 0, 150);
                // Italic is added to whatever style the default font already has, e.g. Bold
                // becomes Bold and Italic.
                appearanceObject.Font = new Font(appearanceObject.Font, FontStyle.Italic | appearanceObject.Font.Style);
                e.Style = new ListRowStyle(appearanceObject);
            }
        }

        #endregion

        #region Implementacja IView

        /// <summary>
        /// Zdarzenie otwarcia widoku
        /// </summary>
        event EventHandler IView.Load
        {
            // The interface event is forwarded to the form's own Load event, so subscribers run
            // when the form loads.
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        /// <summary>
        /// Wlasciwosc okresla widzialnosc widoku
        /// </summary>
        bool IView.Visible
        {
            get { return base.Visible; }
        }

        /// <summary>
        /// Implementacja metody interfejsu IView
        /// </summary>
        void IView.Close()
        {
            // Closes the form through the base class.
            base.Close();
        }

        #endregion

        #region Metody polimorficzne

        /// <summary>
        /// Zwolnienie zasobow
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed components container is disposed here; the base class disposes the
            // rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Inicjalizacja kontrolek

        /// <summary>
        /// Inicjalizacja kontrolek widoku
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaWstawekAnalizView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxList = new OpListGrid();
            this.uxList_GridView = new OpGridListView();
            this.uxList_Nazwa = new OpGridColumn();
            this.uxList_Wersja = new OpGridColumn();
            this.uxInsert = new OpButton();
            this.uxChange = new OpButton();
            this.uxDelete = new OpButton();
            this.uxPokazStandardowe = new OpCheckBox();
            this.uxPokazUzytkownika = new OpCheckBox();
            ((ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((ISupportInitialize)(this.uxList)).BeginInit();
            ((ISupportInitialize)(this.uxList_GridView)).BeginInit();
            ((ISupportInitialize)(this.uxPokazStandardowe)).BeginInit();
            ((ISupportInitialize)(this.uxPokazStandardowe.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxPokazUzytkownika)).BeginInit();
            ((ISupportInitialize)(this.uxPokazUzytkownika.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            this.uxSelectButton.ImageOptions.Image = ((Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = ((Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList, resources.GetString("uxList.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPokazStandardowe, resources.GetString("uxPokazStandardowe.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPokazUzytkownika, resources.GetString("uxPokazUzytkownika.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.MainView = this.uxList_GridView;
            this.uxList.MenuManager = this.uxRibbon;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new BaseView[] {
            this.uxList_GridView});
            // 
            // uxList_GridView
            // 
            this.uxList_GridView.Columns.AddRange(new GridColumn[] {
            this.uxList_Nazwa,
            this.uxList_Wersja});
            this.uxList_GridView.GridControl = this.uxList;
            this.uxList_GridView.Name = "uxList_GridView";
            this.uxList_GridView.OptionsBehavior.AllowAddSerial = false;
            this.uxList_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList_GridView.SortInfo.AddRange(new GridColumnSortInfo[] {
            new GridColumnSortInfo(this.uxList_Nazwa, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.uxList_GridView.RowStyle += new EventHandler<ListRowStyleEventArgs>(this.PhraseListGrid_RowStyle);
            // 
            // uxList_Nazwa
            // 
            resources.ApplyResources(this.uxList_Nazwa, "uxList_Nazwa");
            this.uxList_Nazwa.FieldName = "AnW_Nazwa";
            this.uxList_Nazwa.Name = "uxList_Nazwa";
            // 
            // uxList_Wersja
            // 
            resources.ApplyResources(this.uxList_Wersja, "uxList_Wersja");
            this.uxList_Wersja.FieldName = "AnW_Wersja";
            this.uxList_Wersja.Name = "uxList_Wersja";
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.ImageOptions.Image = ((Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            // 
            // uxPokazStandardowe
            // 
            resources.ApplyResources(this.uxPokazStandardowe, "uxPokazStandardowe");
            this.uxPokazStandardowe.Name = "uxPokazStandardowe";
            this.uxPokazStandardowe.Properties.Caption = resources.GetString("uxPokazStandardowe.Properties.Caption");
            this.uxPokazStandardowe.CheckedChanged += new EventHandler(this.uxPokazStandardowe_CheckedChanged);
            // 
            // uxPokazUzytkownika
            // 
            resources.ApplyResources(this.uxPokazUzytkownika, "uxPokazUzytkownika");
            this.uxPokazUzytkownika.Name = "uxPokazUzytkownika";
            this.uxPokazUzytkownika.Properties.Caption = resources.GetString("uxPokazUzytkownika.Properties.Caption");
            this.uxPokazUzytkownika.CheckedChanged += new EventHandler(this.uxPokazUzytkownika_CheckedChanged);
            // 
            // ListaWstawekAnalizView
            // 
            this.AddButton = this.uxInsert;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCloseButton;
            this.ClipboardExportTitle = "Lista wstawek analiz";
            this.Controls.Add(this.uxPokazUzytkownika);
            this.Controls.Add(this.uxPokazStandardowe);
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.uxDelete);
            this.Controls.Add(this.uxInsert);
            this.Controls.Add(this.uxChange);
            this.DeleteButton = this.uxDelete;
            this.EditButton = this.uxChange;
            this.EditViewId = ViewId.EdycjaWstawkiAnalizy;
            this.ListControl = this.uxList;
            this.MinimumSize = this.Size;
            this.Name = "ListaWstawekAnalizView";
            this.XlsExportName = "Lista wstawek analiz";
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxDelete, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxPokazStandardowe, 0);
            this.Controls.SetChildIndex(this.uxPokazUzytkownika, 0);
            ((ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((ISupportInitialize)(this.uxRibbon)).EndInit();
            ((ISupportInitialize)(this.uxList)).EndInit();
            ((ISupportInitialize)(this.uxList_GridView)).EndInit();
            ((ISupportInitialize)(this.uxPokazStandardowe.Properties)).EndInit();
            ((ISupportInitialize)(this.uxPokazStandardowe)).EndInit();
            ((ISupportInitialize)(this.uxPokazUzytkownika.Properties)).EndInit();
            ((ISupportInitialize)(this.uxPokazUzytkownika)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
