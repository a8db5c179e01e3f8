/*
 * Shows an office's client list in a grid window and routes the list's actions through a presenter
 * and helpers. The context constructor builds the controls, attaches the presenter, throws when
 * the operator's client-browsing right is 0, and creates the API helper. It creates a service when
 * no global one exists, then loads the grid. A null result from the presenter swaps the grid for a
 * centred error panel. Add, delete and F5 all end in LoadListData with a client id to refocus. The
 * ribbon's send, receive and print items each build a fresh IWDUIHelper, check permission and
 * configuration, then call it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

using CDNBase;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;

using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Extensions;
using Optima.Common.Licensing;
using Optima.Common.Logic.Messages;
using Optima.Common.View;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Presenters.iKsg24;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.IBard24;
using Optima.Common.View.WinForms.IWD;
using Optima.Common.View.WinForms.Properties;

using Optima.Core;
using Optima.Core.Abstractions;

using log4net;

namespace Optima.Common.View.WinForms.iKsg24
{
    /// <summary>
    /// Widok listy klientów biura.
    /// </summary>
    [View(ViewId.iKsg24KlienciListaView)]
    [Procedure(ProcedureId.iKsg24KlienciListaView)]
    public class iKsg24KlienciListaView : OpListForm, IiKsg24KlienciListaView
    {
        #region Fields

        /// <summary>
        /// Prezenter okna iKsg24KlienciListaView.
        /// </summary>
        private iKsg24KlienciListaPresenter m_Presenter;

        /// <summary>
        /// Created only by the context constructor, after the permission check. CheckRestartService
        /// uses it before deletions, and the constructor uses it to create the global service when
        /// that slot is empty.
        /// </summary>
        private iKsg24APIHelper m_iKsg24API;

        /// <summary>
        /// Logger zdarzeń programu.
        /// </summary>
        private static readonly ILog s_oLog = LogManager.GetLogger(typeof(iKsg24KlienciListaView));

        #endregion Fields

        #region Kontrolki

        /// <summary>
        /// Okno dodawania klienta biura.
        /// </summary>
        private iKsg24KlienciEdycjaView KIOKdodaj;

        #endregion Kontrolki

        #region Constructors

        /// <summary>
        /// Builds the controls and nothing else: no presenter, no API helper and no data. Members
        /// that use m_Presenter or m_iKsg24API depend on the context constructor having run
        /// instead.
        /// </summary>
        public iKsg24KlienciListaView()
        {
            InicjalizujKontrolkiNaOknie();
        }

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        /// <param name="context">Kontekst.</param>
        public iKsg24KlienciListaView(ViewContext context)
            : base(context)
        {
            // The controls must exist first, because LoadListData at the end of this constructor
            // binds uxKlienciList and may move the focused row of uxKlienciListView.
            InicjalizujKontrolkiNaOknie();

            // The presenter is created and attached before the permission test, since that test
            // reads the login data through m_Presenter.Context.
            m_Presenter = new iKsg24KlienciListaPresenter(this);
            AttachPresenter(m_Presenter);

            // An operator parameter of 0 means the right is absent. Throwing here aborts
            // construction, so the window is never shown, although its controls and presenter
            // already exist. Any nonzero value passes.
            if (m_Presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.iKsg24_BrakUprawnieniaDoEdycjiKlientow);
            }

            // The helper gets both the presenter's context and the view's Context. A service is
            // created only while the global slot is still null; an existing one is kept as it is.
            m_iKsg24API = new iKsg24APIHelper(m_Presenter.Context, Context, this);
            if (m_Presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
            {
                m_iKsg24API.CreateService(false);
            }

            // Called without an argument, so the default -1 skips row focusing and the grid keeps
            // whatever row it focuses after binding.
            LoadListData();
        }

        /// <summary>
        /// HideSmsButton runs after base.OnLoad, so it acts on the form as the base load leaves it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HideSmsButton();
        }

        /// <summary>
        /// Asks the presenter for the client data and binds it as the grid's data source; handlers
        /// later read its rows as DataRow. A null result calls ShowNieWykupionaWymianaDanych and
        /// returns, leaving the grid's previous source in place. A non-negative id refocuses the
        /// row with that ClientId. For example, F5 on client 17 reloads and refocuses 17, while -1
        /// leaves focus to the grid.
        /// </summary>
        private void LoadListData(int clientIdToItemFocus = -1)
        {
            object kIOl = m_Presenter.LoadOfficeClients();

            if (kIOl == null)
            {
                ShowNieWykupionaWymianaDanych();
                return;
            }

            uxKlienciList.DataSource = kIOl;

            // Zero counts as a valid id here; only negative values skip the lookup.
            if(clientIdToItemFocus>=0)
            {
                // LocateByValue searches the ClientId field of the newly bound data, and its row
                // handle becomes the focused row.
                uxKlienciListView.FocusedRowHandle = uxKlienciListView.LocateByValue("ClientId", clientIdToItemFocus);
            }
        }

        /// <summary>
        /// Restarts the service only when the helper's UnauthorizedAccess reports true.
        /// OnDeleteSelectedItems calls this just before the base deletion.
        /// </summary>
        public void CheckRestartService()
        {
            if (m_iKsg24API.UnauthorizedAccess())
            {
                m_iKsg24API.RestartService();
            }
        }
        #endregion Constructors

        /// <summary>
        /// F5 reloads the list and tries to keep the current client focused. Its ClientId is read
        /// before the reload because the reload rebinds the grid. With no current row, or a current
        /// item that is not a DataRow, the id stays -1 and no row is refocused.
        /// </summary>
        private void iKsg24KlienciListaView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                int selectedClientId = -1;
                DataRow dr = uxKlienciList.CurrentItem as DataRow;
                if(dr!=null)
                {
                    selectedClientId = Convert.ToInt32(dr["ClientId"]);
                }
                RefreshClientList(selectedClientId);
            }
        }

        /// <summary>
        /// The single refresh path used by F5, the add window's close handler and deletion; it only
        /// forwards the id to LoadListData.
        /// </summary>
        private void RefreshClientList(int clientIdToFocus)
        {
            LoadListData(clientIdToFocus);
        }

        /// <summary>
        /// Switches the window into its error state. The list and its buttons are hidden, chat and
        /// add are also disabled, and the error panel appears. The image and both labels are
        /// centred horizontally on the form's current width, keeping their Y. For Width 800 and an
        /// image 120 wide, X = 400 - 60 = 340. Integer division drops any halves.
        /// </summary>
        private void ShowNieWykupionaWymianaDanych()
        {
            uxChatButton.Enabled = uxAddButton.Enabled = false;
            uxKlienciList.Visible = uxChatButton.Visible = uxAddButton.Visible = uxDelButton.Visible = uxButtonClose.Visible =  false;
            uxErrorPanel.Visible = true;

            //Przesunięcie elementów na środek
            uxErrImage.Location = new Point(Width / 2 - uxErrImage.Width / 2, uxErrImage.Location.Y);
            uxErrLabel1.Location = new Point(Width / 2 - uxErrLabel1.Width / 2, uxErrLabel1.Location.Y);
            uxErrLabel2.Location = new Point(Width / 2 - uxErrLabel2.Width / 2, uxErrLabel2.Location.Y);

            // Positions are computed only here, not on resize. The fixed border and the disabled
            // maximize box keep the window at the width they were centred for.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
        }

        /// <summary>
        /// Opens the chat for the current client when a row is current; otherwise it opens the chat
        /// view built from Context alone. The view is modal, so this handler returns only after it
        /// closes. The selection handler makes this button read-only when the current client has no
        /// e-mail.
        /// </summary>
        private void uxChatButton_Click(object sender, EventArgs e)
        {
            iKsg24ChatView chatView = null;
            if(uxKlienciList.CurrentItem != null)
            {
                var dr = uxKlienciList.CurrentItem as DataRow;
                int ClientId = Convert.ToInt32(dr["ClientId"]);
                chatView = new iKsg24ChatView(Context, ClientId);
            }
            else
            {
                chatView = new iKsg24ChatView(Context);
            }

            chatView.ShowModal(this);
        }

        /// <summary>
        /// The base list form's add action takes the same route as the add button.
        /// </summary>
        protected override void OnAddNewItem(AddCause cause)
        {
            DodajKlienta();
        }
        
        private void uxAddButton_Click(object sender, EventArgs e)
        {
            DodajKlienta();
        }

        /// <summary>
        /// Guards the add flow. When the presenter reports IwdOnServerActivated as false, a message
        /// is shown and a Yes answer opens the Kartoteki24 configuration. Every answer then ends
        /// the method without opening the edit window. Otherwise any previous edit window is
        /// released and a new one is created. The close handler is attached before the modal show
        /// so that it runs when the window closes.
        /// </summary>
        private void DodajKlienta()
        {
            if (!m_Presenter.IwdOnServerActivated)
            {
                var viewResult = m_Presenter.Context.MessageShower.ShowMessage(OptimaMessageId.iKsiegowosc24InactiveServiceInformationText);
                if (viewResult == ViewResult.Yes)
                {
                    //Uaktywnij moduł iKsięgowość 24
                    ((IShowConfiguration)Context.ViewManager.RootView).ShowConfiguration(ViewId.Kartoteki24, ProcedureId.Empty);
                }

                // Returns on every answer, including Yes, so adding has to be started again after
                // configuration.
                return;
            }

            // KIOKdodaj holds at most one edit window. Releasing an old instance before the field
            // is overwritten keeps that instance from staying undisposed.
            ZwolnijOknoDodajKlienta();

            KIOKdodaj = new iKsg24KlienciEdycjaView(Context);
            KIOKdodaj.ViewClosed += KIOKdodaj_ViewClosed;
            KIOKdodaj.ShowModal(this);
        }

        /// <summary>
        /// AddedClientId is read before ZwolnijOknoDodajKlienta runs, because that call disposes
        /// the window and clears the field. Only a positive id reloads the list, focused on the new
        /// client; for example, 42 refocuses client 42. A value of 0 or below leaves the list as it
        /// was.
        /// </summary>
        private void KIOKdodaj_ViewClosed(object sender, EventArgs e)
        {
            int clientIdToFocus = KIOKdodaj.AddedClientId;
            ZwolnijOknoDodajKlienta();
            if (clientIdToFocus >0)//Gdy dodany klient to odśwież
            {
                RefreshClientList(clientIdToFocus);
            }
        }

        /// <summary>
        /// Disposes the edit window and clears the field. With the field already null it does
        /// nothing, so the add flow, the close handler and Dispose can all call it.
        /// </summary>
        private void ZwolnijOknoDodajKlienta()
        {
            if (KIOKdodaj != null)
            {
                KIOKdodaj.Dispose();
                KIOKdodaj = null;
            }
        }

        /// <summary>
        /// The row to focus afterwards is chosen before deleting, while its neighbours can still be
        /// read. NextItem(false) is tried first, then PreviousItem(false). For example, if NextItem
        /// returns a row with ClientId 3, the reload focuses client 3. When both return null the id
        /// stays 0.
        /// </summary>
        protected override void OnDeleteSelectedItems()
        {
            //Wyszukanie najbliższego itema i jego zaznaczenie
            int clientIdToFocus = 0;
            object item = uxKlienciList.NextItem(false);
            if (item != null)
            {
                DataRow dr = item as DataRow;
                clientIdToFocus = Convert.ToInt32(dr["ClientId"]);
            }
            else
            {
                object itemPreviousItem = uxKlienciList.PreviousItem(false);
                if (itemPreviousItem != null)
                {
                    DataRow dr = itemPreviousItem as DataRow;
                    clientIdToFocus = Convert.ToInt32(dr["ClientId"]);
                }
            }
           
            // The service check runs before the base deletion, so the service is restarted before
            // the delete is attempted if UnauthorizedAccess reports true.
            CheckRestartService();
            base.OnDeleteSelectedItems();

            // The reload follows the base call without looking at its outcome, so it runs whenever
            // that call returns.
            RefreshClientList(clientIdToFocus);
        }

        /// <summary>
        /// Sets the delete and chat buttons for the current row. Activity is read from the
        /// IsActiveBool field, not the IsActive field the grid column shows. For an active client,
        /// row deletion is switched off, the delete button is read-only and its tooltip uses
        /// NieMoznaUsunacKlienta; an inactive client gets the opposite and UsunKlienta. A null or
        /// DBNull e-mail converts to an empty string, so chat becomes read-only for such a client.
        /// </summary>
        private void uxKlienciListView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            DataRow dr = uxKlienciList.CurrentItem as DataRow;
            if (dr != null)
            {
                bool isActive = Convert.ToBoolean(dr["IsActiveBool"]);
                uxKlienciListView.OptionsBehavior.AllowDeleteRows = isActive ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                uxDelButton.ReadOnly = isActive;
                uxDelButton.ToolTip = isActive ? iKsiegowosc24Resources.NieMoznaUsunacKlienta : iKsiegowosc24Resources.UsunKlienta;

                string email = Convert.ToString(dr["Email"]);
                uxChatButton.ReadOnly = String.IsNullOrEmpty(email);
            }
        }

        private void uxButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Wired to the send menu's default item, NieeksportowaneLubZmienione, and passes false.
        /// </summary>
        private void uxiKsg24KBWymianaDanychIWDWyslijDaneButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            WyslijDaneDoIwd(false);
        }

        /// <summary>
        /// The all item passes true, which WyslijDaneDoIwd turns into false for the helper.
        /// </summary>
        private void uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie_ItemClick(object sender, ItemClickEventArgs e)
        {
            WyslijDaneDoIwd(true);
        }

        /// <summary>
        /// This item passes true, which IwdAutomaticImport receives unchanged; unlike sending,
        /// receiving involves no inversion.
        /// </summary>
        private void uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_ItemClick(object sender, ItemClickEventArgs e)
        {
            OdbierzDaneZiWD(true);
        }

        /// <summary>
        /// The receive menu's default item; it passes false.
        /// </summary>
        private void uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_ItemClick(object sender, ItemClickEventArgs e)
        {
            OdbierzDaneZiWD(false);
        }


        /// <summary>
        /// Opens the printing report sending window after the same kind of permission and
        /// configuration checks used for data exchange.
        /// </summary>
        private void uxiKsg24KBWymianaDanychIWydruki_ItemClick(object sender, ItemClickEventArgs e)
        {
            OtworzOknoEksportuRaportuDoSzablonowIntegracjiWydrukow();
        }

        /// <summary>
        /// Each call builds its own IWDUIHelper and hands it the event raiser below, so the helper
        /// can signal that the main ribbon's conditions may have changed. The helper's permission
        /// check for the export procedure and its configuration check each end the method when they
        /// fail. The view's own WymianaDanychIWD_MaPrawo is not used here.
        /// </summary>
        private void WyslijDaneDoIwd(bool automaticExportAll)
        {

            var uiHelper = new IWDUIHelper(m_Presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);
            if (!uiHelper.WymianaDanychIWD_MaPrawo(ProcedureId.iKsiegowosc24OfficeExportData))
            {
                return;
            }

            if (!uiHelper.CheckIwdConfiguration())
            {
                return;
            }

            // When the helper reports IwdWillAutoExportOBD, an IBard24Starter is initialised with
            // two empty strings before the export starts.
            if (uiHelper.IwdWillAutoExportOBD)
            {
                new IBard24Starter(this).Initialize("", "");
            }

            // A value of true exports everything. A value of false comes from the default menu
            // item, whose name says it exports items not yet exported or changed. The helper's flag
            // is the exchange's OnlyNew, so it gets the opposite.
            uiHelper.IwdAutomaticExport(!automaticExportAll);
        }

        /// <summary>
        /// Follows the same sequence as sending, with the import procedure's permission and no
        /// pre-export step; newOnly reaches IwdAutomaticImport unchanged.
        /// </summary>
        private void OdbierzDaneZiWD(bool newOnly)
        {

            var uiHelper = new IWDUIHelper(m_Presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);
            if (!uiHelper.WymianaDanychIWD_MaPrawo(ProcedureId.iKsiegowosc24OfficeImportData))
            {
                return;
            }

            if (!uiHelper.CheckIwdConfiguration())
            {
                return;
            }

            uiHelper.IwdAutomaticImport(newOnly);
        }



        /// <summary>
        /// Checks permission for the KBWymianaDanychIWD procedure rather than the export or import
        /// ones. The view created for PrintingUsersReportsSendingWindow is cast to OpForm and shown
        /// as an MDI child, with this window passed as its owner.
        /// </summary>
        private void OtworzOknoEksportuRaportuDoSzablonowIntegracjiWydrukow()
        {
            var uiHelper = new IWDUIHelper(m_Presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);
            if (!uiHelper.WymianaDanychIWD_MaPrawo(ProcedureId.iKsiegowosc24KBWymianaDanychIWD))
            {
                return;
            }

            if (!uiHelper.CheckIwdConfiguration())
            {
                return;
            }

            OpForm win = (OpForm)Context.ViewManager.CreateView(Optima.Common.View.ViewId.PrintingUsersReportsSendingWindow);
            Context.ViewManager.ShowMdiChild(this, win);
        }



        #region Zdarzenia menu głównego

        /// <summary>
        /// Zdarzenie wywoływane, gdy warunki wyświetlania menu głównego mogły zostać zmienione.
        /// </summary>
        public event EventHandler OnMainRibbonMenuConditionsMayHaveBeenChanged;

        /// <summary>
        /// Wymusza zgłoszenie zdarzenia OnMainRibbonMenuConditionsMayHaveBeenChanged.
        /// </summary>
        public void ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent()
        {
            // Raises the event only when a handler is attached. The IWDUIHelper instances receive
            // this method as their callback.
            OnMainRibbonMenuConditionsMayHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion Zdarzenia menu głównego

        /// <summary>
        /// Requests Edit mode. HasPermission can change actionMode through ref, and any mode other
        /// than Edit forces false even when the call itself returned true. For example, a call that
        /// returns true but sets another mode yields false.
        /// </summary>
        public bool WymianaDanychIWD_MaPrawo(ProcedureId procedureID)
        {
            ActionMode actionMode = ActionMode.Edit;
            bool result = m_Presenter.Context.LoginData.HasPermission(procedureID, ref actionMode, NoPermissionAction.InformOnly);
            if (actionMode != ActionMode.Edit)
            {
                result = false;
            }

            return result;
        }
        #region IView interface members

        /// <summary>
        /// The explicit IView.Load forwards subscriptions to the form's own Load event, so handlers
        /// added through the interface fire when the form loads.
        /// </summary>
        event EventHandler IView.Load
        {
            add
            {
                this.Load += value;
            }
            remove
            {
                this.Load -= value;
            }
        }

        /// <summary>
        /// IView exposes a read-only Visible that returns the form's base value.
        /// </summary>
        bool IView.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        /// <summary>
        /// IView.Close goes straight to the base Close.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }

        #endregion IView interface members

        #region Dispose

        /// <summary>
        /// Zwalnia zasoby zajęte przez kontrolkę.
        /// </summary>
        /// <remarks>
        /// Jeżeli "disposing" będzie ustawiony na true, zwolnione zostaną wszystkie zasoby
        /// (zarówno zarządzane, jak i niezarządzane).
        /// Jeśli "disposing" będzie ustawiony na false, zwolnione zostaną jedynie zasoby
        /// niezarządzane.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on the disposing path.
            // ZwolnijOknoDodajKlienta sits outside that check and after base.Dispose, so it runs
            // on both paths and last.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Zwianie doatkowych okontrolek na Formatce i tych bezposrednio
            // nie dodanych do kontrolki !!!

            base.Dispose(disposing);

            ZwolnijOknoDodajKlienta();

        }
        #endregion Dispose

        #region kod wygenerowany przez Projektanta

        /// <summary>
        /// Metoda jest wymagana dla funkcjonowania projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InicjalizujKontrolkiNaOknie()
        {
            // Builds and configures the controls; both constructors call it. uxSelectButton,
            // uxCloseButton, uxRibbon, uxBarItemDisabler, uxStatusMessageProvider and
            // uxHotKeyProvider are not declared in this class and come from OpListForm, so they
            // are only configured here. The components container created first owns the validation
            // provider and both popup menus.
            this.components = new System.ComponentModel.Container();
            // Every ApplyResources, GetObject and GetString call below looks up its keys in this
            // manager, which is built for this view's type.
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24KlienciListaView));
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxKlienciList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxKlienciListView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxCompanyNameGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxNIPGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxEmailGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxClientIdGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxBranchGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxProgramGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxLicenseExpirationDateGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxIsActiveGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxExchangeActivationDateGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxIsRealizedGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxChatButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAddButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxButtonClose = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxErrorPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxErrLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxDelButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlienciList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlienciListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).BeginInit();
            // Layout of the error panel and the form stays suspended, and the ISupportInitialize
            // components stay in init mode, until the matching EndInit and ResumeLayout calls at
            // the end of the method.
            this.uxErrorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            //
            this.uxSelectButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxSelectButton.ImageOptions.Image");
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxCloseButton.ImageOptions.Image");
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            //
            // uxStatusMessageProvider
            //
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            // Status messages for the form and for each button are read from resources keyed by
            // control name.
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChatButton, resources.GetString("uxChatButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAddButton, resources.GetString("uxAddButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxButtonClose, resources.GetString("uxButtonClose.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelButton, resources.GetString("uxDelButton.StatusMessage"));
            //
            // uxRibbon
            // 
            this.uxRibbon.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(67, 64, 67, 64);
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            // Registers the send button and the four popup menu items with the ribbon. Their Ids
            // (8, 9, 10, 12, 13) all stay below MaxItemId 15.
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[]{
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione,
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie,
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe,
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione,
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton});
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.MaxItemId = 15;
            this.uxRibbon.OptionsMenuMinWidth = 742;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.uxRibbon.ShowInDesignMode = true;
            //
            // uxKlienciList
            //
            resources.ApplyResources(this.uxKlienciList, "uxKlienciList");
            // The grid uses this form as its container, uxKlienciListView as its only view and the
            // ribbon as its menu manager.
            this.uxKlienciList.ContainerControl = this;
            this.uxKlienciList.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxKlienciList.MainView = this.uxKlienciListView;
            this.uxKlienciList.MenuManager = this.uxRibbon;
            this.uxKlienciList.Name = "uxKlienciList";
            this.uxKlienciList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]{
            this.uxKlienciListView});
            // 
            // uxKlienciListView
            // 
            this.uxKlienciListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]{
            this.uxCompanyNameGridColumn,
            this.uxNIPGridColumn,
            this.uxEmailGridColumn,
            this.uxClientIdGridColumn,
            this.uxBranchGridColumn,
            this.uxProgramGridColumn,
            this.uxLicenseExpirationDateGridColumn,
            this.uxIsActiveGridColumn,
            this.uxExchangeActivationDateGridColumn,
            this.uxIsRealizedGridColumn});
            // The ten columns bind by FieldName to the presenter's data: CompanyName, Nip, Email,
            // ClientId, Branch, Program, LicenseExpirationDate, IsActive, ExchangeActivationDate
            // and IsRealized. The handlers also read ClientId, Email and IsActiveBool directly
            // from the rows, so the data has to carry those fields.
            this.uxKlienciListView.GridControl = this.uxKlienciList;
            this.uxKlienciListView.Name = "uxKlienciListView";
            // Rows cannot be added, cloned, edited or selected through the grid. AllowDeleteRows
            // is left unset here and is set per row by the selection handler.
            this.uxKlienciListView.OptionsBehavior.AllowAddSerial = false;
            this.uxKlienciListView.OptionsBehavior.AllowCloneRows = false;
            this.uxKlienciListView.OptionsBehavior.AllowEditRows = false;
            this.uxKlienciListView.OptionsBehavior.AllowRowPreview = false;
            this.uxKlienciListView.OptionsBehavior.AllowSelectRows = false;
            this.uxKlienciListView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxKlienciListView.OptionsSelection.CheckBoxMultiSelect = false;
            // Hooks up the handler that sets the delete and chat buttons for the current row.
            this.uxKlienciListView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.uxKlienciListView_SelectionChanged);
            // 
            // uxCompanyNameGridColumn
            // 
            resources.ApplyResources(this.uxCompanyNameGridColumn, "uxCompanyNameGridColumn");
            this.uxCompanyNameGridColumn.FieldName = "CompanyName";
            this.uxCompanyNameGridColumn.Name = "uxCompanyNameGridColumn";
            // 
            // uxNIPGridColumn
            // 
            resources.ApplyResources(this.uxNIPGridColumn, "uxNIPGridColumn");
            this.uxNIPGridColumn.FieldName = "Nip";
            this.uxNIPGridColumn.Name = "uxNIPGridColumn";
            this.uxNIPGridColumn.ValueSeparators = new string[]{"-", " "};
            // 
            // uxEmailGridColumn
            // 
            resources.ApplyResources(this.uxEmailGridColumn, "uxEmailGridColumn");
            this.uxEmailGridColumn.FieldName = "Email";
            this.uxEmailGridColumn.MinWidth = 30;
            this.uxEmailGridColumn.Name = "uxEmailGridColumn";
            // 
            // uxClientIdGridColumn
            // 
            resources.ApplyResources(this.uxClientIdGridColumn, "uxClientIdGridColumn");
            this.uxClientIdGridColumn.FieldName = "ClientId";
            this.uxClientIdGridColumn.MinWidth = 30;
            this.uxClientIdGridColumn.Name = "uxClientIdGridColumn";
            // 
            // uxBranchGridColumn
            // 
            resources.ApplyResources(this.uxBranchGridColumn, "uxBranchGridColumn");
            this.uxBranchGridColumn.FieldName = "Branch";
            this.uxBranchGridColumn.MinWidth = 30;
            this.uxBranchGridColumn.Name = "uxBranchGridColumn";
            // 
            // uxProgramGridColumn
            // 
            resources.ApplyResources(this.uxProgramGridColumn, "uxProgramGridColumn");
            this.uxProgramGridColumn.FieldName = "Program";
            this.uxProgramGridColumn.Name = "uxProgramGridColumn";
            // 
            // uxLicenseExpirationDateGridColumn
            // 
            resources.ApplyResources(this.uxLicenseExpirationDateGridColumn, "uxLicenseExpirationDateGridColumn");
            // "d" is the .NET short date pattern, so these dates follow the current culture and
            // show no time part.
            this.uxLicenseExpirationDateGridColumn.DisplayFormat.FormatString = "d";
            this.uxLicenseExpirationDateGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxLicenseExpirationDateGridColumn.FieldName = "LicenseExpirationDate";
            this.uxLicenseExpirationDateGridColumn.Name = "uxLicenseExpirationDateGridColumn";
            // 
            // uxIsActiveGridColumn
            // 
            resources.ApplyResources(this.uxIsActiveGridColumn, "uxIsActiveGridColumn");
            this.uxIsActiveGridColumn.FieldName = "IsActive";
            this.uxIsActiveGridColumn.Name = "uxIsActiveGridColumn";
            // The auto filter on IsActive matches text anywhere in the value, not only at its
            // start.
            this.uxIsActiveGridColumn.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // uxExchangeActivationDateGridColumn
            // 
            resources.ApplyResources(this.uxExchangeActivationDateGridColumn, "uxExchangeActivationDateGridColumn");
            // Uses the same short date format as the licence expiry column.
            this.uxExchangeActivationDateGridColumn.DisplayFormat.FormatString = "d";
            this.uxExchangeActivationDateGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxExchangeActivationDateGridColumn.FieldName = "ExchangeActivationDate";
            this.uxExchangeActivationDateGridColumn.Name = "uxExchangeActivationDateGridColumn";
            // 
            // uxIsRealizedGridColumn
            // 
            resources.ApplyResources(this.uxIsRealizedGridColumn, "uxIsRealizedGridColumn");
            this.uxIsRealizedGridColumn.FieldName = "IsRealized";
            this.uxIsRealizedGridColumn.Name = "uxIsRealizedGridColumn";
            // 
            // uxChatButton
            //
            resources.ApplyResources(this.uxChatButton, "uxChatButton");
            this.uxChatButton.Image = "mail32";
            this.uxChatButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxChatButton.ImageOptions.Image");
            this.uxChatButton.Name = "uxChatButton";
            // Clicking opens the chat for the current row, or the client-less chat view when no
            // row is current.
            this.uxChatButton.Click += new System.EventHandler(this.uxChatButton_Click);
            // 
            // uxAddButton
            //
            resources.ApplyResources(this.uxAddButton, "uxAddButton");
            this.uxAddButton.Image = "Dodaj32";
            this.uxAddButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxAddButton.ImageOptions.Image");
            this.uxAddButton.Name = "uxAddButton";
            this.uxAddButton.Click += new System.EventHandler(this.uxAddButton_Click);
            // 
            // uxButtonClose
            //
            resources.ApplyResources(this.uxButtonClose, "uxButtonClose");
            this.uxButtonClose.Image = "Anuluj32";
            this.uxButtonClose.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxButtonClose.ImageOptions.Image");
            this.uxButtonClose.Name = "uxButtonClose";
            this.uxButtonClose.Click += new System.EventHandler(this.uxButtonClose_Click);
            // 
            // uxErrorPanel
            //
            this.uxErrorPanel.Controls.Add(this.uxErrLabel2);
            this.uxErrorPanel.Controls.Add(this.uxErrLabel1);
            this.uxErrorPanel.Controls.Add(this.uxErrImage);
            resources.ApplyResources(this.uxErrorPanel, "uxErrorPanel");
            this.uxErrorPanel.Name = "uxErrorPanel";
            // 
            // uxErrLabel2
            // 
            this.uxErrLabel2.AllowHtmlString = true;
            this.uxErrLabel2.Appearance.Options.UseTextOptions = true;
            this.uxErrLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrLabel2, "uxErrLabel2");
            this.uxErrLabel2.Name = "uxErrLabel2";
            // 
            // uxErrLabel1
            // 
            this.uxErrLabel1.AllowHtmlString = true;
            this.uxErrLabel1.Appearance.Options.UseTextOptions = true;
            this.uxErrLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrLabel1, "uxErrLabel1");
            this.uxErrLabel1.Name = "uxErrLabel1";
            // 
            // uxErrImage
            //
            this.uxErrImage.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            resources.ApplyResources(this.uxErrImage, "uxErrImage");
            this.uxErrImage.Name = "uxErrImage";
            this.uxErrImage.TabStop = false;
            // 
            // uxDelButton
            //
            resources.ApplyResources(this.uxDelButton, "uxDelButton");
            this.uxDelButton.Image = "Usun32";
            this.uxDelButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxDelButton.ImageOptions.Image");
            // No Click handler is attached here; the button is handed to the base form as
            // DeleteButton instead.
            this.uxDelButton.Name = "uxDelButton";
            // 
            // uxiKsg24KBWymianaDanychIWDWyslijDaneButton
            // 
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton, "uxiKsg24KBWymianaDanychIWDWyslijDaneButton");
            this.uxBarItemDisabler.SetDisableOnNoDataSelected(this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton, false);
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.DropDownControl = this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu;
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.Id = 8;
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxiKsg24KBWymianaDanychIWDWyslijDaneButton.ImageOptions.Image");
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("uxiKsg24KBWymianaDanychIWDWyslijDaneButton.ImageOptions.LargeImage");
            this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton.Name = "uxiKsg24KBWymianaDanychIWDWyslijDaneButton";
            // 
            // uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu
            //
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu.DefaultItem = this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu.ItemLinks.Add(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione);
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu.ItemLinks.Add(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie);
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu.Name = "uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu";
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione
            //
            resources.ApplyResources(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione, "uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione");
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Id = 9;
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Name = "uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione";
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24KBWymianaDanychIWDWyslijDaneButton_ItemClick);
            //
            // uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie
            //
            resources.ApplyResources(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie, "uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie");
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Id = 10;
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Name = "uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie";
            this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie_ItemClick);
            // 
            // uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu
            // 
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu.DefaultItem = this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu.ItemLinks.Add(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe);
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu.ItemLinks.Add(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione);
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu.Name = "uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu";
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione
            //
            resources.ApplyResources(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione, "uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione");
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Id = 13;
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Name = "uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione";
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_ItemClick);
            //
            // uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe
            //
            resources.ApplyResources(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe, "uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe");
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Id = 12;
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Name = "uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe";
            this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_ItemClick);
            // 
            // iKsg24KlienciListaView
            //
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.ClipboardExportTitle = "Klienci biura";
            this.Controls.Add(this.uxAddButton);
            this.Controls.Add(this.uxDelButton);
            this.Controls.Add(this.uxButtonClose);
            this.Controls.Add(this.uxChatButton);
            this.Controls.Add(this.uxKlienciList);
            this.Controls.Add(this.uxErrorPanel);
            // DeleteButton and ListControl give OpListForm the delete button and the grid it works
            // with.
            this.DeleteButton = this.uxDelButton;
            this.IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("iKsg24KlienciListaView.IconOptions.Icon");
            this.ListControl = this.uxKlienciList;
            // Read after ApplyResources has set the form's size, so the window cannot be shrunk
            // below its designed size. Taking it earlier would capture the default size instead.
            this.MinimumSize = this.Size;
            this.Name = "iKsg24KlienciListaView";
            this.ShowRibbonInDesignMode = true;
            this.SupportAnalyses = false;
            this.SupportPrinting = Optima.Common.View.PrintingModes.None;
            this.XlsExportName = "Klienci biura";
            // KeyUp drives the F5 refresh.
            this.KeyUp += new KeyEventHandler(iKsg24KlienciListaView_KeyUp);
            // Each SetChildIndex(..., 0) moves its control to the front, so later calls win. The
            // final order from index 0 is ribbon, add, delete, uxButtonClose, chat, grid, error
            // panel, uxCloseButton, then uxSelectButton.
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxErrorPanel, 0);
            this.Controls.SetChildIndex(this.uxKlienciList, 0);
            this.Controls.SetChildIndex(this.uxChatButton, 0);
            this.Controls.SetChildIndex(this.uxButtonClose, 0);
            this.Controls.SetChildIndex(this.uxDelButton, 0);
            this.Controls.SetChildIndex(this.uxAddButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlienciList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKlienciListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).EndInit();
            // The error panel's initialisation and layout finish before the form's own layout
            // resumes.
            this.uxErrorPanel.ResumeLayout(false);
            this.uxErrorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Validation provider.
        /// </summary>
        private OpValidationProvider uxValidationProvider;

        /// <summary>
        /// Lista klientów biura.
        /// </summary>
        private OpListGrid uxKlienciList;

        /// <summary>
        /// Lista klientów biura.
        /// </summary>
        private OpGridListView uxKlienciListView;

        /// <summary>
        /// Kolumna nazwy firmy.
        /// </summary>
        private OpGridColumn uxCompanyNameGridColumn;

        /// <summary>
        /// Kolumna NIP.
        /// </summary>
        private OpGridColumn uxNIPGridColumn;

        /// <summary>
        /// Kolumna e-mail.
        /// </summary>
        private OpGridColumn uxEmailGridColumn;
        
        /// <summary>
        /// Przycisk KIOCzatBtn.
        /// </summary>
        private OpButton uxChatButton;


        /// <summary>
        /// Przycisk KIOAddBtn.
        /// </summary>
        private OpButton uxAddButton;

        /// <summary>
        /// Przycisk KIOCloseBtn.
        /// </summary>
        private OpButton uxButtonClose;

        /// <summary>
        /// Panel informacji o błędzie.
        /// </summary>
        private OpPanel uxErrorPanel;

        /// <summary>
        /// Druga etykieta informacji o błędzie.
        /// </summary>
        private OpLabel uxErrLabel2;

        /// <summary>
        /// Pierwsza etykieta informacji o błędzie.
        /// </summary>
        private OpLabel uxErrLabel1;

        /// <summary>
        /// Grafika informacji o błędzie.
        /// </summary>
        private OpImage uxErrImage;


        /// <summary>
        /// Przycisk usuwania klienta.
        /// </summary>
        private OpButton uxDelButton;

        /// <summary>
        /// Przycisk Wyślij Dane.
        /// </summary>
        private OpRibbonButton uxiKsg24KBWymianaDanychIWDWyslijDaneButton;
        /// <summary>
        /// Menu dla przycisku Wyślij Dane.
        /// </summary>
        private OpPopupMenu uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenu;
        /// <summary>
        /// The send menu's default item; its click calls WyslijDaneDoIwd(false).
        /// </summary>
        private OpRibbonButton uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
        /// <summary>
        /// The send-all item; its click calls WyslijDaneDoIwd(true).
        /// </summary>
        private OpRibbonButton uxiKsg24KBWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie;

        /// <summary>
        /// Menu Odbierz Dane.
        /// </summary>
        private OpPopupMenu uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenu;
        /// <summary>
        /// The receive item whose click passes newOnly true.
        /// </summary>
        private OpRibbonButton uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe;
        /// <summary>
        /// The receive menu's default item; its click passes newOnly false.
        /// </summary>
        private OpRibbonButton uxiKsg24KBWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;

        /// <summary>
        /// Kolumna identyfikatora klienta.
        /// </summary>
        private OpGridColumn uxClientIdGridColumn;

        /// <summary>
        /// Kolumna aktywności klienta.
        /// </summary>
        private OpGridColumn uxIsActiveGridColumn;
        
        /// <summary>
        /// Kolumna Licencjonowanie,aplikacja.
        /// </summary>
        private OpGridColumn uxProgramGridColumn;
        
        /// <summary>
        /// Kolumna Daty ważności licencji.
        /// </summary>
        private OpGridColumn uxLicenseExpirationDateGridColumn;
        
        /// <summary>
        /// Kolumna daty aktywacji wymiany danych.
        /// </summary>
        private OpGridColumn uxExchangeActivationDateGridColumn;
        
        /// <summary>
        /// Kolumna zrealizowany status.
        /// </summary>
        private OpGridColumn uxIsRealizedGridColumn;

        /// <summary>
        /// Column bound to the Branch field, which like the Email and ClientId columns has a
        /// MinWidth of 30.
        /// </summary>
        private OpGridColumn uxBranchGridColumn;
        
        #endregion kod wygenerowany przez Projektanta
    }
}
