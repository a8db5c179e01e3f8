/*
 * Books the documents selected in a linked list control into the accounting kind read from the
 * "RodzajKsiegowosci" configuration value. The switch comments label 1 as ryczałt, 2 as KPiR and 3
 * as account-based bookkeeping. A click runs Ksieguj, which checks permissions and, where
 * KsiegujHelper requires it, splits the selection by PIT kasowy. For kinds 1 and 2 it asks for
 * confirmation and passes a service object from a fresh session to the presenter; for kind 3 it
 * opens a modal schema lookup whose close handler does the booking. BeforeKsieguj subscribers may
 * set the operation date, period and sales-register flag first, and the same configuration value
 * also drives visibility.
 */
#region using
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using CDNBase;
using CDNKH;
using CDNKPRR;

using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.Common;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Logic.Helpers;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
#endregion

namespace Optima.Common.View.WinForms.Controls
{
    public class OpKsiegujButton : OpButton, IKsiegujButton
    {
        /// <summary>
        /// Carries the accounting kind and the one service object matching it (the other two are
        /// null) to BeforeKsieguj handlers, and carries back the values the handlers set. Ryczalt
        /// and KPIR copy DataOpe, ZaOkres and RejestrSprzedazy from it into the booking. If no
        /// handler sets them, DataOpe stays at default(DateTime) and ZaOkres at 0.
        /// </summary>
        public class KsiegujEventArgs
        {
            public KsiegujEventArgs(int rodzajKsi, ISerwisRyc sr, ISerwisKPR sk, ISerwisKsiegowy skh)
            {
                RodzajKsiegowosci = rodzajKsi;
                SerwisRyczalt = sr;
                SerwisKPiR = sk;
                SerwisKH = skh;
                RejestrSprzedazy = false;
            }

            public int RodzajKsiegowosci { get; private set; }
            public ISerwisRyc SerwisRyczalt { get; private set; }
            public ISerwisKPR SerwisKPiR { get; private set; }
            public ISerwisKsiegowy SerwisKH { get; private set; }
            public bool RejestrSprzedazy { get; set; }
            public DateTime DataOpe { get; set; }
            public int ZaOkres { get; set; }

        }

        /// <summary>
        /// Fields are set to their defaults before InitializeComponent runs. The presenter is
        /// created last and receives this control, so it can query the control once it exists.
        /// </summary>
        public OpKsiegujButton()
        {
            Session = null;
            Worker = null;
            parentForm = null;
            list = null;

            visibleInRyczalt = true;
            visibleInKPiR = true;
            visibleInKH = true;

            autoEnabler = false;

            switchoffOnOpening = 0;

            cancelClick = false;

            internalSelected = false;

            disableOnFirstShow = true;

            internalDisabled = false;

            components = null;

            DokumentTyp = KsiegujHelper.TypDokumentu.FKTURASPR;
            FiltrSQL = "";
            DokumentPodTyp = 0;

            InitializeComponent();

            presenter = new KsiegujButtonPresenter(this);
        }


        /// <summary>
        /// Decides IsAlwaysDisabled and, for grouping by operation date, does the actual KPiR and
        /// ryczałt booking.
        /// </summary>
        protected readonly KsiegujButtonPresenter presenter;

        /// <summary>
        /// Session is created per booking and shared with Schemat_OnViewClosed. For kinds 1 and 2,
        /// Ksieguj disposes it at its end; for kind 3 the schema view's close handler disposes it.
        /// </summary>
        private IAdoSession Session;
        /// <summary>
        /// Set only by Blok_KsiegowoscKontowa; KPIR and Ryczalt use local service variables, so
        /// this field is only used for account-based bookkeeping.
        /// </summary>
        private ISerwisKsiegowy Worker;

        private OpForm parentForm;
        private IListControl list;

        private bool visibleInRyczalt;
        private bool visibleInKPiR;
        private bool visibleInKH;

        private bool autoEnabler;

        /// <summary>
        /// Caches the configuration's accounting kind for SetVisibleCore. 0 means not read yet, so
        /// a configured value of 0 is read again on every visibility change.
        /// </summary>
        private int switchoffOnOpening;

        private bool cancelClick;

        /// <summary>
        /// True when Ksieguj ticked the current row itself because nothing was selected, so that
        /// the row is unticked again after booking.
        /// </summary>
        private bool internalSelected;

        /// <summary>
        /// One-shot flag: the first visibility change may force the button disabled, and later ones
        /// do not.
        /// </summary>
        private bool disableOnFirstShow;

        /// <summary>
        /// Re-entrancy guard: set while this control assigns Enabled = false itself, so
        /// OnEnabledChanged does not react to its own change.
        /// </summary>
        private bool internalDisabled;

        private IContainer components;

        [Browsable(false)]
        public bool RejestrSprzedazy { get; set; }

#region public void SetVisibility()
        /// <summary>
        /// Ustawia widoczność kontrolki na podstawie parametrów VisibleInRyczalt, VisibleInKPiR i VisibleInKH
        /// oraz rodzaju księgowości.
        /// </summary>
        public void SetVisibility()
        {
            // Requesting true still goes through the per-kind checks in SetVisibleCore, so the
            // control may end up hidden.
            SetVisibleCore(true);
        }

        /// <summary>
        /// Zewnętrzna metoda do ustawienia widoczności wszystkich kontrolek na jednym formie
        /// (W większości przypadków powinna odpalać się w metodzie OnLoad danego formularza przed
        /// wywołaniem base.OnLoad(e))
        /// </summary>
        /// <param name="InKH">Czy kontrolka widoczna dla ks. kontowej (trzykolumnowej)</param>
        /// <param name="InKP">Czy kontrolka widoczna dla KPiR</param>
        /// <param name="InRY">Czy kontrolka widoczna dla ryczałtowej</param>
        public void SetVisibility(bool InKH, bool InKP, bool InRY)
        {
            visibleInRyczalt = InRY;
            visibleInKPiR = InKP;
            visibleInKH = InKH;

            SetVisibleCore(true);
        }
#endregion

#region override protected void SetVisibleCore(bool value)
        /// <summary>
        /// internalna metoda do ustawienia widoczności na podstawie paramterów podstawowych typu VisibleInRyczalt
        /// </summary>
        /// <param name="value"></param>
        protected override void SetVisibleCore(bool value)
        {
            if (!IsDesignMode)
            {
                // The configuration is read once and cached. Example: a value of 2 with
                // VisibleInKPiR false turns SetVisibleCore(true) into base.SetVisibleCore(false).
                if (switchoffOnOpening == 0) switchoffOnOpening = Convert.ToInt32(OptimaContext.Instance.ConfigAccess.GetValue("RodzajKsiegowosci"));
                // Each case can only force the value to false, never to true, so hiding requested
                // by callers is always honoured. Unknown kinds leave the value unchanged.
                switch (switchoffOnOpening)
                {
                    case 1: //ryczalt
                        if (!visibleInRyczalt)
                            value = false;
                        break;
                    case 2: //kpir
                        if (!visibleInKPiR)
                            value = false;
                        break;
                    case 3: //ks. kontowa
                        if (!visibleInKH)
                            value = false;
                        break;
                    default:
                        break;
                }
            }

            base.SetVisibleCore(value);
        }
#endregion

#region override protected void OnVisibleChanged(EventArgs e)
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!DesignModeCheck.DesignMode)
            {
                // Applies the presenter's permanent disable once, on the first visibility change
                // outside design mode. The guard flag stops OnEnabledChanged from running the same
                // logic again.
                if (presenter.IsAlwaysDisabled && disableOnFirstShow)
                {
                    internalDisabled = true;
                    Enabled = false;
                    internalDisabled = false;
                    disableOnFirstShow = false;
                }
            }
        }
#endregion

#region override public bool Enabled
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Without this check, setting Enabled = false below would re-enter this method through
            // the base change notification.
            if (internalDisabled) return;
            // Whatever a caller sets Enabled to, a permanently disabled button is switched
            // straight back off.
            if (presenter.IsAlwaysDisabled)
            {
                internalDisabled = true;
                Enabled = false;
                internalDisabled = false;
            }
        }
#endregion

#region public void DeselectItem(int id)
        /// <summary>
        /// Unticks the row with the given key in the linked list; does nothing when no list is
        /// linked.
        /// </summary>
        public void DeselectItem(int id)
        {
            if (ListControl != null)
            {
                DeSelectProcessedItem(id);
            }
        }
#endregion

#region attribute property definition
        /// <summary>
        /// Czy kontrolka automatycznie zmienia stan enable
        /// </summary>
        [Category("Data"), DefaultValue(false), Description("Czy kontrolka automatycznie zmienia stan enable")]
        public bool AutoEnabler
        {
            get
            {
                return autoEnabler;
            }
            set
            {
                autoEnabler = value;
            }
        }

        /// <summary>
        /// Czy kontrolka widoczna jest dla księgowości kontowej
        /// </summary>
        [Category("Data"), DefaultValue(true), Description("Czy kontrolka widoczna jest dla księgowości kontowej")]
        public bool VisibleInKH
        {
            get
            {
                return visibleInKH;
            }
            set
            {
                visibleInKH = value;
            }
        }
        /// <summary>
        /// Czy kontrolka widoczna jest dla KPiR
        /// </summary>
        [Category("Data"), DefaultValue(true), Description("Czy kontrolka widoczna jest dla KPiR")]
        public bool VisibleInKPiR
        {
            get
            {
                return visibleInKPiR;
            }
            set
            {
                visibleInKPiR = value;
            }
        }
        /// <summary>
        /// Czy kontrolka widoczna jest dla ks. ryczałtowej
        /// </summary>
        [Category("Data"), DefaultValue(true), Description("Czy kontrolka widoczna jest dla księgowości ryczałtowej")]
        public bool VisibleInRyczalt
        {
            get
            {
                return visibleInRyczalt;
            }
            set
            {
                visibleInRyczalt = value;
            }
        }
        /// <summary>
        /// Kontrolka OpListGrid, z którego trzeba pobrać zaznaczone elementy
        /// </summary>
        [Category("Data"), DefaultValue(null), Description("Kontrolka OpListGrid, z której pobierać zaznaczone elementy")]
        public IListControl ListControl
        {
            get
            {
                return list;
            }
            set
            {
                // Each assignment of a non-null list adds a DataRefreshed subscription, which lets
                // AutoEnabler drive ReadOnly from the list's item count.
                list = value;
                if (list != null)
                    list.DataRefreshed += list_DataRefreshed;
            }
        }

        /// <summary>
        /// Typ dokumentu do księgowania. Taki, jak w clariionie. Jeśli nie nadasz, przyjmie wartość 2
        /// </summary>
        [Category("KH"), DefaultValue(KsiegujHelper.TypDokumentu.FKTURASPR), Description("Typ księgowanego dokumentu, np e_op_DokumentTraNag")]
        public KsiegujHelper.TypDokumentu DokumentTyp { get; set; }


        /// <summary>
        /// Typ pod taki, jak w clariionie. Jeśli nie nadasz, nie ma znaczenia (domyślna zostanie użyta wartość 0 - nieistotna). 1 - zakup, 2 - sprzedaż
        /// </summary>
        [Category("KH"), DefaultValue(0), Description("Pod typ księgowanego dokumentu, np dla typu e_op_DokumentVatNag {1,2} czyli rejestr sprzedaży lub zakupu")]
        public int DokumentPodTyp { get; set; }

        /// <summary>
        /// Dodatkowy filtr sql - taki, jak w clariionie
        /// </summary>
        [Category("KH"), DefaultValue(""), Description("Dodatkowy filtr SQL - patrz clarion, metoda InitKsiegowanie na swojej liście")]
        public string FiltrSQL { get; set; }

        /// <summary>
        /// Property do anulowanie akcji księgowania
        /// </summary>
        [Description("Anulowanie akcji księgowania"), DefaultValue(false)]
        public bool CancelClick
        {
            // When true, KsiegujEnabled returns false, so a click does nothing until it is reset.
            set
            {
                this.cancelClick = value;
            }
            get
            {
                return this.cancelClick;
            }
        }
#endregion

        public delegate void BeforeKsiegujEventHandler(object sender, KsiegujEventArgs e);

        /// <summary>
        /// Raised once per booking by RaiseBeforeKsieguj, after the service object is created and
        /// before it is used.
        /// </summary>
        public event BeforeKsiegujEventHandler BeforeKsieguj;

#region protected bool KsiegujEnabled()
        /// <summary>
        /// wewnętrzna metoda, w której należy przyjąć różne parametry struktury kontrolki np:.
        /// Czy klawisz aktywny.
        /// Czy ustawiona kontrolka ListControl.
        /// Czy zaznaczone w ListControl elementy lub wybrany bieżący element.
        /// </summary>
        protected bool KsiegujEnabled()
        {
            // Conditions are checked in order: disabled or read-only, cancelled, no list, then an
            // empty selection. GetSelectedOrCurrent falls back to the current row, so one focused
            // row is enough to proceed.
            if (!Enabled || ReadOnly)
                return false;
            if (cancelClick)
                return false;
            if (ListControl == null)
                return false;
            if (ListControl.GetSelectedOrCurrent().Length == 0)
                return false;
            return true;
        }
#endregion

#region private void ShowMessagePITKasowy
        /// <summary>
        /// Shows a warning only when exactly one document is passed, substituting its name as
        /// message parameter "1". For any other count it does nothing.
        /// </summary>
        private void ShowMessagePITKasowy(KsiegujHelper.DokumentIDINazwa[] docs)
        {
            if (docs.Length == 1)
            {
                var messageParams = new MessageParameterDictionary();
                messageParams.Add("1", docs[0].nazwa);
                // FindForm is cast to OpForm, so the button must sit on an OpForm to show the
                // message.
                var message = ((OpForm)FindForm()).Context.MessageManager.GetMessage(OptimaMessageId.MsgSomeInvoicesAreSetForPITkasowy, messageParams);
                message.NotShowRegistry = false;
                message.Type = Messages.MessageType.Warning;
                ((OpForm)FindForm()).Context.ViewManager.ShowMessage(message);
            }
        }
#endregion

        /// <summary>
        /// Metoda Ksieguj zawiera pakiet metod do księgowania rejestrów.
        /// 1. Sprawdza uprawnienia do księgowania dla rodzaju księgowości ustawionego w konfiguracji
        /// 2. Sprawdza, czy istnieją dokumenty z typem PITkasowego
        /// 3. Wykonuje księgowanie do Ryczałtu/KPiR albo otwiera okno schematów dla księgowości kontowej
        /// </summary>
        public virtual void Ksieguj()
        {
            // No confirmation or permission checks happen when there is nothing to book.
            if (!KsiegujEnabled()) 
                return;

            internalSelected = false;
            // With no rows ticked, the current row is ticked so that GetSelectedItems in
            // FillArrayForKPR_Ryczalt sees it. internalSelected records this so the row is
            // unticked after booking.
            if (ListControl.SelectedItemCount == 0)
            {
                internalSelected = true;
                SetRowCheckBox(ListControl.CurrentKey, true);
            }

            // The kind is read fresh here, not from the cached switchoffOnOpening used for
            // visibility.
            int rodzajKsi = Convert.ToInt32(OptimaContext.Instance.ConfigAccess.GetValue("RodzajKsiegowosci"));
            bool korektujKwoteVATwPITKasowym = false;

            switch (rodzajKsi)
            {
                case 1: //RYCZAŁT
                    // Both permission checks pass ThrowException as the no-permission action, so
                    // this method has no branch for a denied permission. The first ID comes from
                    // GetProcedureId_Ryczalt and depends on DokumentTyp.
                    OptimaContext.Instance.LoginData.HasPermission((ProcedureId) GetProcedureId_Ryczalt(), ActionMode.InfoLog, NoPermissionAction.ThrowException);
                    OptimaContext.Instance.LoginData.HasPermission(ProcedureId.Refresh_FK_Ryczalt, ActionMode.Open, NoPermissionAction.ThrowException);

                    KsiegujHelper.DokumentIDINazwa[] listaDokNieksiegowanychBezZaceDlaPodtypu = null;
                    KsiegujHelper.DokumentIDINazwa[] listaDokNieksiegowanychZPITkasowymdlaPodtypu = null;

                    if (!FillArrayForKPR_Ryczalt(ref listaDokNieksiegowanychBezZaceDlaPodtypu, ref listaDokNieksiegowanychZPITkasowymdlaPodtypu))
                        return;

                    // When the presenter asks for grouping by operation date, the user is asked
                    // about grouping instead. Answering No stops the booking; any other answer
                    // sets the flag and skips the ordinary confirmation below.
                    if (presenter.UstalCzyGrupowacPoDacieOperacji((int)DokumentTyp, listaDokNieksiegowanychBezZaceDlaPodtypu))
                    {
                        korektujKwoteVATwPITKasowym = ((OpForm)FindForm()).Context.ViewManager.ShowMessage(OptimaMessageId.Msg163AskGroupingByDateOfOperation) != DialogResult.No;
                        if (!korektujKwoteVATwPITKasowym)
                            return;
                    }

                    // The short-circuit means the confirmation question is shown only when the
                    // grouping question was not asked. The list is refreshed after booking so it
                    // shows the new state.
                    if (korektujKwoteVATwPITKasowym || (((OpForm)FindForm()).Context.ViewManager.ShowMessage(OptimaMessageId.Msg163AskConfirmKsiegowanieRyczalt) != DialogResult.No))
                    {
                        Ryczalt(listaDokNieksiegowanychBezZaceDlaPodtypu, listaDokNieksiegowanychZPITkasowymdlaPodtypu);
                        ListControl.RefreshData(true);
                    }
                    break;
                case 2: //KPIR
                    OptimaContext.Instance.LoginData.HasPermission((ProcedureId) GetProcedureId_KPiR(), ActionMode.InfoLog, NoPermissionAction.ThrowException);
                    OptimaContext.Instance.LoginData.HasPermission(ProcedureId.Refresh_FK_KPiR, ActionMode.Open, NoPermissionAction.ThrowException);

                    KsiegujHelper.DokumentIDINazwa[] listaDokNieksiegowanychBezZaceKPIR = null;
                    KsiegujHelper.DokumentIDINazwa[] listaDokNieksiegowanychZPITkasowymKPIR = null;

                    // Same sequence as the ryczałt case, with the KPiR permissions, messages and
                    // service.
                    if(!FillArrayForKPR_Ryczalt(ref listaDokNieksiegowanychBezZaceKPIR, ref listaDokNieksiegowanychZPITkasowymKPIR))
                        return;

                    if (presenter.UstalCzyGrupowacPoDacieOperacji((int)DokumentTyp, listaDokNieksiegowanychBezZaceKPIR))
                    {
                        korektujKwoteVATwPITKasowym = ((OpForm)FindForm()).Context.ViewManager.ShowMessage(OptimaMessageId.Msg163AskGroupingByDateOfOperation) != DialogResult.No;
                        if (!korektujKwoteVATwPITKasowym)
                            return;
                    }

                    if (korektujKwoteVATwPITKasowym || (((OpForm)FindForm()).Context.ViewManager.ShowMessage(OptimaMessageId.Msg163AskConfirmKsiegowanieKPIR) != DialogResult.No))
                    {
                        KPIR(listaDokNieksiegowanychBezZaceKPIR, listaDokNieksiegowanychZPITkasowymKPIR);
                        ListControl.RefreshData(true);
                    }

                    break;

                case 3: //Księgowość kontowa
                    OptimaContext.Instance.LoginData.HasPermission((ProcedureId)GetProcedureId_KsiegowoscKontowa(), ActionMode.InfoLog, NoPermissionAction.ThrowException);
                    OptimaContext.Instance.LoginData.HasPermission(ProcedureId.Refresh_FK_KsiegowoscKontowa, ActionMode.Open, NoPermissionAction.ThrowException);
                    // Only opens the schema lookup. Booking, refreshing and disposing the session
                    // happen in Schemat_OnViewClosed.
                    Blok_KsiegowoscKontowa();
                    break;
            }

            // Unticks the row ticked automatically at the start, using the current key of that
            // moment.
            if (internalSelected)
                DeSelectProcessedItem(ListControl.CurrentKey);

            // Kind 3 keeps Session alive for the schema view; the other kinds dispose it here
            // after their synchronous booking.
            if (rodzajKsi != 3)
            {
                Session?.Dispose();
                Session = null;
            }
        }
#region private bool FillArrayForKPR_Ryczalt(ref KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, ref KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITu)
        /// <summary>
        /// Ustala listy dokumentów do księgowania do Ryczałtu/KPiR.
        /// Dla typów dokumentów, dla których obowiązuje blokada, dzieli zaznaczone dokumenty
        /// na dokumenty bez PIT kasowego i z PIT kasowym.
        /// </summary>
        /// <param name="listaDokumentowBezKasowegoPITu"></param>
        /// <param name="listaDokumentowZKasowymPITu"></param>
        /// <returns>false, jeśli księgowania nie należy kontynuować</returns>
        private bool FillArrayForKPR_Ryczalt(ref KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, ref KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITu)
        {
            // For types under the lock, the ticked items are queried twice, once for PIT kasowy
            // value 0 and once for value 1. Example: if the query for 0 gives null and the query
            // for 1 gives one document, the warning names that document and booking stops.
            if (KsiegujHelper.CzyToTypDokumentowDlaKtorychMaBycBlokada((int) DokumentTyp))
            {
                listaDokumentowBezKasowegoPITu = KsiegujHelper.UstalKtoreDokumentyMajaPITKasowyOWartosci(ListControl.GetSelectedItems(true), 0, (int)DokumentTyp);
                listaDokumentowZKasowymPITu = KsiegujHelper.UstalKtoreDokumentyMajaPITKasowyOWartosci(ListControl.GetSelectedItems(true), 1, (int)DokumentTyp);
                // Neither list has anything, so the caller returns without asking the user
                // anything.
                if (listaDokumentowBezKasowegoPITu == null && listaDokumentowZKasowymPITu == null)
                {
                    return false; //Nie kontynuuj dalej szukania dokumentów do księgowania
                }
                // If the PIT kasowy list has more than one entry and the other list is null, the
                // method still returns true and booking continues.
                if (listaDokumentowBezKasowegoPITu == null && listaDokumentowZKasowymPITu != null)
                {
                    if (listaDokumentowZKasowymPITu.Length == 1)
                    {
                        ShowMessagePITKasowy(listaDokumentowZKasowymPITu);
                        return false;
                    }
                }
            }
            else
            {
                // Types without the lock put every selected item in the first list and leave the
                // PIT kasowy list null.
                listaDokumentowBezKasowegoPITu = KsiegujHelper.SkonwertujWybraneObiektyDoTablicyDokumentow(ListControl.GetSelectedItems());
            }
            return true;
        }
#endregion

#region protected override void OnClick(EventArgs e) - obsługa zdarzenia kliknięcia na kontrolce
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A click on the button is the normal entry to booking; Ksieguj itself checks whether
            // booking is possible.
            Ksieguj();
        }
#endregion

#region protected void DeSelectProcessedItem(int id)
        /// <summary>
        /// Passed to SchematLookupView as its per-item success callback, so rows are unticked one
        /// by one as they are booked.
        /// </summary>
        protected void DeSelectProcessedItem(object AKey)
        {
            SetRowCheckBox(AKey, false);
        }
#endregion

#region protected void SetRowCheckBox(object aKey, bool aChecked)
        protected void SetRowCheckBox(object aKey, bool aChecked)
        {
            // Grids and tree lists tick rows differently. Any other IListControl is left
            // untouched.
            if (ListControl is OpListGrid)
            {
                var ListGrid = ListControl as OpListGrid;
                var gridView = ListGrid.MainView as OpGridListView;
                var ga = ListControl.DataSource as IGridDataAdapter;

                // Without a checkbox-capable view or a key-to-row adapter the row cannot be
                // located, so the call is silently skipped.
                if (gridView == null || ga == null) return;

                // The key is mapped to a row index through the data adapter, because the grid view
                // ticks rows by index.
                int curRow = ga.GetRowIndexByKey(aKey);

                gridView.SetRowCheckboxSelection(curRow, aChecked);
            }
            else if (ListControl is OpTreeList)
            {
                OpTreeList tl = ListControl as OpTreeList;

                // Invoke runs the selection change on the tree list's own thread, so the callback
                // from the schema view can use this method safely.
                if (aChecked)
                    tl.Invoke(new Action(delegate () { tl.AddItemsToSelection(new object[]{aKey}); }));
                else
                    tl.Invoke(new Action(delegate () { tl.RemoveItemsFromSelection(new object[] { aKey }); }));
            }
        }
#endregion

#region The method only for the 'rachunkowość kontowa'
        private void Blok_KsiegowoscKontowa()
        {
            // Session and service are kept in fields, not locals, because the modal view and its
            // close handler still need them after this method.
            Session = OptimaContext.Instance.LoginData.Login.CreateSession();
            Worker = Session.CreateObject("CDN.SerwisKsiegowy", null) as ISerwisKsiegowy;

            // The returned arguments are not used here; handlers can only work directly with the
            // service object passed in.
            RaiseBeforeKsieguj(3, null, null, Worker);

            // ParentView is FindForm() as IView, so the cast requires an OpForm host.
            parentForm = (OpForm)ParentView;
            SchematLookupView Schemat = new SchematLookupView(parentForm.Context, Session,
                Worker, Presenters.Lookups.BookKeepingOperationType.Schematy, null, null,
                ListControl.GetSelectedOrCurrent(), 0, (int)DokumentTyp, DokumentPodTyp, FiltrSQL, new KHOnItemSuccesfullyProcessedDelegate(DeSelectProcessedItem), null);

            // The handler is attached before showing, so booking and cleanup run however the modal
            // view closes.
            Schemat.ViewClosed += new EventHandler(Schemat_OnViewClosed);
            parentForm.ViewManager.ShowModal(parentForm, Schemat);
        }
#endregion

#region The methode only for the 'KPIR' client
        private void KPIR(KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITem)
        {
            // The session goes to the Session field so that Ksieguj can dispose it after this
            // method returns. The service object itself stays local.
            Session = OptimaContext.Instance.LoginData.Login.CreateSession();
            var Worker = Session.CreateObject("CDN.SerwisKPR", null) as CDNKPRR.ISerwisKPR;
            var kphp = RaiseBeforeKsieguj(2, null, Worker, null);
            // Handler values are copied onto the service before the presenter books with it.
            Worker.DataOpe = kphp.DataOpe;
            Worker.ZaOkres = kphp.ZaOkres;

            presenter.KPIR(Worker, (int)DokumentTyp, listaDokumentowBezKasowegoPITu, listaDokumentowZKasowymPITem, kphp.RejestrSprzedazy);
        }
#endregion

#region The method only for the 'ryczałt' client
        private void Ryczalt(KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITem)
        {
            // Mirrors KPIR with the ryczałt service and the first constructor argument of the
            // event arguments.
            Session = OptimaContext.Instance.LoginData.Login.CreateSession();
            var Worker = Session.CreateObject("CDN.SerwisRyc", null) as CDNKPRR.ISerwisRyc;
            var kphp = RaiseBeforeKsieguj(1, Worker, null, null);
            Worker.DataOpe = kphp.DataOpe;
            Worker.ZaOkres = kphp.ZaOkres;

            presenter.Ryczalt(Worker, (int)DokumentTyp, listaDokumentowBezKasowegoPITu, listaDokumentowZKasowymPITem, kphp.RejestrSprzedazy);
        }
#endregion

#region public KsiegujEventArgs RaiseBeforeKsieguj(int rodzajKsi, ISerwisRyc sr, ISerwisKPR sk, ISerwisKsiegowy skh)
        public KsiegujEventArgs RaiseBeforeKsieguj(int rodzajKsi, ISerwisRyc sr, ISerwisKPR sk, ISerwisKsiegowy skh)
        {
            // RejestrSprzedazy starts as false in the constructor, and handlers may change it
            // along with DataOpe and ZaOkres on the same instance returned to the caller.
            KsiegujEventArgs args = new KsiegujEventArgs(rodzajKsi, sr, sk, skh);

            if (BeforeKsieguj != null)
                BeforeKsieguj(this, args);

            return args;
        }
#endregion

#region private void Schemat_OnViewClose(object sender, EventArgs e)
        private void Schemat_OnViewClosed(object sender, EventArgs e)
        {
            var schematLookupView = sender as SchematLookupView;
            if (schematLookupView != null)
            {
                // Booking happens only when the lookup is confirmed with OK. Other results just
                // close and clean up.
                if (schematLookupView.DialogResult == DialogResult.OK)
                {
                    ((SchematLookupView)schematLookupView).Ksieguj(FindForm() as IView);
                    ListControl.RefreshData(true);
                }

                // Cleanup runs whatever the dialog result was, ending the session opened in
                // Blok_KsiegowoscKontowa.
                schematLookupView.Dispose();
                if (Worker != null)
                {
                    Worker = null;
                }
                if (Session != null)
                {
                    Session.Dispose();
                    Session = null;
                }
            }
        }
#endregion

        [Browsable(false)]
        public IView ParentView => FindForm() as IView;

        private void list_DataRefreshed(object sender, EventArgs e)
        {
            // With AutoEnabler on, an empty list makes the button read-only, which KsiegujEnabled
            // treats like disabled.
            if (autoEnabler) ReadOnly = list.ItemCount == 0;
        }

        #region metody zwracające identyfikatory

        /// <summary>
        /// Maps the document type to the procedure ID checked before account-based bookkeeping. For
        /// OPLPRZEL the ID depends on DokumentPodTyp 1 or 2, and any other subtype or unlisted type
        /// gives 0.
        /// </summary>
        private int GetProcedureId_KsiegowoscKontowa()
        {
            int value = 0;
            switch (DokumentTyp)
            {
                case KsiegujHelper.TypDokumentu.VATNAG:
                    value = 25038;
                    break;
                case KsiegujHelper.TypDokumentu.FKTURASPR:
                    value = 20124;
                    break;
                case KsiegujHelper.TypDokumentu.KWOTA:
                    value = 23020;
                    break;
                case KsiegujHelper.TypDokumentu.PAROLT:
                    value = 24104;
                    break;
                case KsiegujHelper.TypDokumentu.ZAK:
                    value = 23029;
                    break;
                case KsiegujHelper.TypDokumentu.TRANSWY:
                    value = 26026;
                    break;
                case KsiegujHelper.TypDokumentu.OPLPRZEL:
                    if (DokumentPodTyp == 1)
                        value = 23038;
                    else if (DokumentPodTyp == 2)
                        value = 23042;
                    else
                        value = 0;
                    break;
                case KsiegujHelper.TypDokumentu.Cashflow:
                    value = 23060;
                    break;
                default:
                    value = 0;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Only three document types have a ryczałt procedure ID here; every other type gives 0.
        /// </summary>
        private int GetProcedureId_Ryczalt()
        {
            int value = 0;
            switch (DokumentTyp)
            {
                case KsiegujHelper.TypDokumentu.FKTURASPR:
                    value = 20104;
                    break;
                case KsiegujHelper.TypDokumentu.TRANSWY:
                    value = 26028;
                    break;
                case KsiegujHelper.TypDokumentu.Cashflow:
                    value = 30489;
                    break;
                default:
                    value = 0;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Same three document types as the ryczałt mapping, with KPiR-specific IDs; other types
        /// give 0.
        /// </summary>
        private int GetProcedureId_KPiR()
        {
            int value = 0;
            switch (DokumentTyp)
            {
                case KsiegujHelper.TypDokumentu.FKTURASPR:
                    value = 20105;
                    break;
                case KsiegujHelper.TypDokumentu.TRANSWY:
                    value = 26027;
                    break;
                case KsiegujHelper.TypDokumentu.Cashflow:
                    value = 23061;
                    break;
                default:
                    value = 0;
                    break;
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Releases the designer component container, if one exists, before the base button is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the localized resources and the button image, with the image placed to the
        /// middle left.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpKsiegujButton));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            ImageOptions.Image = (System.Drawing.Image)resources.GetObject("OpKsiegujButton.ImageOptions.Image");
            ImageOptions.Location = ImageLocation.MiddleLeft;
            ResumeLayout(false);
        }
    }
}
