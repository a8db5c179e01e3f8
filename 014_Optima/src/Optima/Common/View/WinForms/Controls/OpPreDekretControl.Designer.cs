using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CDNBase;
    using Optima.Common.Logic.Messages;
    using Optima.Common.View.Common;
    using Optima.Common.View.Presenters;
    using Optima.Common.View.Presenters.ListEventArgs;
    using Optima.Common.View.Presenters.Lookups;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.ViewResources;
    using Optima.Common.View.WinForms.Sublists;
    using Optima.Common.View.WinForms.Settings.View;
    using Optima.Common.View.WinForms.Controls.GridViews;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Controls.Inner;
    using Optima.Common.View.WinForms.Messages;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Properties;
    using DevExpress.XtraGrid.Columns;
    using CDNHeal;
    using CDNKH;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    /// Kontrolka umożliwiająca definiowanie pre-dekretujacyh zapisów ręcznych.
    /// </summary>
    [Designer(typeof(OpPreDekretControlDesigner))]
    [ToolboxItem(true)]
    public partial class OpPreDekretControl : OpUserControl, IPersistDefaultSettings
    {
        #region Protected fields

        /// <summary>
        /// Prezenter kontrolki.
        /// </summary>
        protected OpPreDekretControlPresenter presenter;

        protected IAdoSession session;
        protected bool ksiegowanie = false;

        /// <summary>
        /// Flaga oznaczająca blokadę dokumentu macierzystego.
        /// </summary>
        protected bool isLocked = false;

        /// <summary>
        /// Czy blokada edycji we wszystkich kontrolkach w dolnej części (bloku)
        /// </summary>
        protected bool isEnabled = true;

        /// <summary>
        /// Czy widoczność predekretacji we wszystkich kontrolkach w dolnej części (bloku)
        /// </summary>
        protected bool isVisabled = true;

        /// <summary>
        /// Czy jest jakaś blokada w trakcie śledzenia zdarzeń na wszstkich kontrolkach
        /// co pozwala unikać dublowania kodu
        /// przy odczytywaniu i ustawianiu
        /// </summary>
        protected bool isWorkingNow = false;

        protected bool isInitializing = false;

        /// <summary>
        /// Referencja do przycisku zapisu
        /// </summary>
        protected OpButton mainSaveButton = null;

        /// <summary>
        /// Tryb podgladu
        /// </summary>
        protected bool previewMode = false;
        /// <summary>
        /// Czy odświeżać dokument księgowany po zapisie formularza.
        /// </summary>
        protected bool refreshDokumentKsiegowany = true;

        /// <summary>
        /// Czy kontrolka jest wykorzystywana w osobnym oknie.
        /// Ustawienie na true blokuje rejestrację operacji standardowych na dokumencie.
        /// </summary>
        private bool standaloneWindow;
        public bool StandaloneWindow
        {
            get => standaloneWindow;
            set
            {
                standaloneWindow = value;
                NieRejestrujOperacjiStandardowych(standaloneWindow);
            }
        }

        #endregion Protected fields

        #region Constructors

        public OpPreDekretControl()
        {
            presenter = null;
            session = null;
            ksiegowanie = false;
            isLocked = false;
            isEnabled = true;
            isVisabled = true;
            isWorkingNow = false;
            isInitializing = false;
            mainSaveButton = null;
            previewMode = false;
            refreshDokumentKsiegowany = true;
            standaloneWindow = false;
            PersistenceMode = ControlSettingPersistenceMode.SameAsParentView;
            InitializeComponent();
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Kontener kontrolki, przekazywany do kontrolek podrzędnych.
        /// </summary>
        public override ContainerControl ContainerControl
        {
            get { return base.ContainerControl; }
            set
            {
                base.ContainerControl = value;
                uxSublistManager.ContainerControl = value;
                uxGrid.ContainerControl = value;
                uxLIPE_Kategoria.Lookup.ContainerControl = value;
                uxLIPE_KontoWn.Lookup.ContainerControl = value;
                uxLIPE_KontoMa.Lookup.ContainerControl = value;
            }
        }

        protected override bool LazyScale
        {
            get { return true; }
        }

        #endregion Overrides

        #region Public methods

        /// <summary>
        /// Metoda inicjalizująca predekret.
        /// </summary>
        /// <param name="ADokumentKsiegowany"></param>
        /// <param name="ADokumentTyp"></param>
        /// <param name="ADokumentPodTyp"></param>
        /// <param name="ARibbonControl"></param>
        /// <param name="APreviewMode"></param>
        public void Initialize(IDokumentKsiegowany ADokumentKsiegowany,Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu ADokumentTyp, long ADokumentPodTyp, OpRibbon ARibbonControl,bool APreviewMode=false)
        {
            OpEditForm frmFrom = DocumentForm();
            previewMode = APreviewMode;

            if (frmFrom!=null)
            {
                if (frmFrom.ListParameters.Parameters.ContainsKey("PreDekretPreviewMode"))
                {
                    bool tmp_prewiew_mode = false;
                    tmp_prewiew_mode = (bool)frmFrom.ListParameters.Parameters["PreDekretPreviewMode"];
                    previewMode = tmp_prewiew_mode;
                }
            }

            mainSaveButton = SaveButton;
            if (ADokumentTyp == Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Faktura_Vat_Sprzedazy )
				ADokumentPodTyp = 1;
            DokumentTyp = ADokumentTyp;
            DokumentPodTyp = ADokumentPodTyp;
            DokumentKsiegowany = ADokumentKsiegowany;

            if (ADokumentKsiegowany.PodlegaPredekretacji == 0)
            {
                HidePreDekret();
            }
            else
            {
                UnHidePreDekret();
                if (ADokumentKsiegowany.Zatwierdzony<=0 || isReadOnlySession())
                    DisablePreDekret();
                else
                {
                    int dekId = 0;
                    if (ADokumentTyp == Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Corrections_and_Refunds_From_Customers &&
                     ADokumentPodTyp == 2)
                    {
                        dekId = ADokumentKsiegowany.DekID;
                    }
                    else dekId = ADokumentKsiegowany.DekID;

                    if (dekId != 0)
                        DisablePreDekret();
                    else
                    {
                        EnablePreDekret();
                    }
                }
                DziennikControl.DziennikLabel.Font = new System.Drawing.Font(DziennikControl.DziennikLabel.Font, System.Drawing.FontStyle.Bold);
                KwotaWn.ReadOnly = true;
                KwotaMa.ReadOnly = true;
                DataKsiegowania = presenter.DataKsiegowania;
                InitEvents();
                UpdateReadOnlySatusOnDocument();
                UpdateFormCaption();
                Size = new Size(622, 254); // Na razie na stałe.
                Dock = DockStyle.Fill; // Umieszczenie kontrolki w oknie
                UpdateCtrlsWnMa();
                UpdateCtrlsValue();

                uxPopupInsertMenu.Ribbon = ARibbonControl;
                uxPopupInsertMenu.AddItem(
                    CommonViewResources.SublistAddInPlace,
                    uxAddInPlace_Click);
                uxPopupInsertMenu.AddItem(
                    CommonViewResources.SublistAddForm,
                    uxAddForm_Click);

                uxSublistManager.EnablePreviewWhenReadOnly = true;
                uxSublistManager.PreviewDisabled = false;


                SetUpColumnSummary(uxStatusRozrachunku_PredekretKolumn);
                SetUpColumnSummary(uxKategoria_PredekretColumn);

                if (frmFrom != null)
                {
                    frmFrom.Saved += FrmFrom_Saved;
                }
            }
        }

        private void FrmFrom_Saved(object sender, SavedEventArgs e)
        {
            if (!e.ViewClosed && refreshDokumentKsiegowany)
                DokumentKsiegowany = this.DokumentKsiegowany;
        }

        /// <summary>
        /// Metoda ustawia sumy dla kolumny
        /// </summary>
        /// <param name="Column"></param>
        protected void SetUpColumnSummary(OpGridColumn Column)
        {
            Column.OptionsColumn.DisableAverageSummary = true;
            Column.OptionsColumn.DisableCountSummary=false;
            Column.OptionsColumn.DisableMaxSummary = true;
            Column.OptionsColumn.DisableMinSummary = true;
            Column.OptionsColumn.DisableSumSummary = true;
        }

        protected void UpdateFormCaption()
        {
            bool test = false;
            IDekret pred = PreDekret;

            if (pred != null)
                test = pred.Elementy != null && pred.Elementy.Count > 0;

            OpEditForm frm = DocumentForm();

            if (!StandaloneWindow)
                frm.SetPreDekretInfoVisibility(test);
        }

        protected virtual string GetItemText
        {
            get
            {
                OpEditForm frm = DocumentForm();
                IOptimaObjectTypeInfo info = frm.Item as IOptimaObjectTypeInfo;
                if (info != null)
                {
                    return info.FullNumber;
                }
                return String.Empty;
            }
        }

        public bool IsPreDekret
        {
            get
            {
                if (ksiegowanie)
                    return true;

                bool test = false;
                IDekret pred = PreDekret;

                if (pred != null)
                    test = pred.Elementy != null && pred.Elementy.Count > 0;

                return test;
            }
        }

        public new Size Size
        {
            get { return base.Size; }
            set
            {
                if (Dock != DockStyle.Fill)
                {
                    Size my_size = new System.Drawing.Size
                        (622, 254);

                    if (base.Size != my_size)
                        base.Size = my_size;
                }
                else base.Size = value;
            }
        }

        /// <summary>
        /// Ukrywa zawartość predekretacji. 
        /// </summary>
        public void HidePreDekret()
        {
            isEnabled = false;
            isVisabled = false;
            OpTabPage page = TabPage;

            if (page != null)
            {
                page.PageVisible = false;
            }
        }

        public void UnHidePreDekret()
        {
            OpTabPage page = TabPage;

            if (page != null)
            {
                page.PageVisible = true;
            }
        }

        /// <summary>
        /// Odblokowuje predekretację.
        /// </summary>
        public void EnablePreDekret()
        {
            isEnabled = true;
            OpTabPage page = TabPage;

            if (page != null)
            {
                foreach (Control cnt in Controls)
                {
                    ControlReadOnlyExtensions.Lock(cnt, false);
                }
            }
            uxSublistManager.RefreshData(true);
        }

        /// <summary>
        /// Blokuje predekretację.
        /// </summary>
        public void DisablePreDekret()
        {
            bool save_readonly = SaveButtonReadOnly;
            isEnabled = false;

            foreach (Control cnt in Controls)
            {
                ControlReadOnlyExtensions.Lock(cnt, true);
            }
            uxSublistManager.RefreshData(true);
            uxSublistManager.EnablePreviewWhenReadOnly = true;
            uxSublistManager.PreviewDisabled = false;
            if (!save_readonly) EnableSaveButtonOnOwnerForm();
            else DisableSaveButtonOnOwnerForm();
        }

        public OpTabPage TabPage
        {
            get
            {
                return (Parent as OpTabPage);
            }
        }

        public OpTabControl TabControl
        {
            get
            {
                var myTabPage=TabPage;
                return ((myTabPage!=null) ? myTabPage.Parent as OpTabControl : null);
            }
        }

        public OpEditForm DocumentForm()
        {
            return (OpEditForm) this.ParentForm;
        }

        /// <summary>
        /// Blokuje edycję dokumentu macierzystego.
        /// </summary>
        public void LockDocument()
        {
            bool save_readonly = SaveButtonReadOnly;
            OpEditForm frm = DocumentForm();
            if (frm != null)
            {
                isLocked = true;
                frm.DisableEditing();
            }
            if (!save_readonly) EnableSaveButtonOnOwnerForm();
        }

        /// <summary>
        /// Odblokowuje edycję jeżeli jest zablokowane.
        /// </summary>
        public void UnLockDocument()
        {
            if (isLocked)
            {
                isLocked = false;
                OpEditForm frm = DocumentForm();
                if (frm != null)
                {
                    frm.EnableEditing();
                }
            }
        }

        /// <summary>
        /// Metoda - w zależności od ustawień, blokuje lub odblokowuje dokument pod kątem wprowadzania zmian.
        /// </summary>
        public void UpdateReadOnlySatusOnDocument()
        {
            if (!(
					DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Sales_Invoices &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Corrections_and_Refunds_From_Customers &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Receipt &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Invoice &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.AMReceipt &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Invoice_FN &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.AMIssue &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.SalesReceipts &&
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Payments && 
                    DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.CorrectingTradeDocuments )
                || DokumentTyp == Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Faktura_Vat_Sprzedazy)
            {
                IDekret tmppred = PreDekret;
                if (tmppred != null)
                {
                    bool test = tmppred.Elementy != null && tmppred.Elementy.Count > 0;
                    if (test)
                        LockDocument();
                    else
                    {
                        if (DokumentTyp != Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Payments && !(DokumentTyp == Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Faktura_Vat_Sprzedazy))
                            UnLockDocument();
                    }
                }
            }
        }

        #endregion Public methods

        #region Protected methods

        protected void UpdateCtrlsWnMa()
        {
            uxKontoWn_PredekretColumn.Caption = presenter.NazwaStronyWN(WinForms.Properties.Resources.OpPreDekretControl_Konto + " ", "", true);
            uxKontoWnNazwa_PredekretColumn.Caption = presenter.NazwaStronyWN(WinForms.Properties.Resources.OpPreDekretControl_Konto + " ", " " + WinForms.Properties.Resources.OpPreDekretControl_Nazwa, true);
            uxKontoMa_PredekretColumn.Caption = presenter.NazwaStronyMA(WinForms.Properties.Resources.OpPreDekretControl_Konto + " ", "", true);
            uxKontoMaNazwa_PredekretColumn.Caption = presenter.NazwaStronyMA(WinForms.Properties.Resources.OpPreDekretControl_Konto + " ", " " + WinForms.Properties.Resources.OpPreDekretControl_Nazwa, true);
            uxKwotaWnLabel.Text = presenter.NazwaStronyWN(WinForms.Properties.Resources.OpPreDekretControl_Kwota + " ", "", true);
            uxKwotaMaLabel.Text = presenter.NazwaStronyMA(WinForms.Properties.Resources.OpPreDekretControl_Kwota + " ", "", true);
        }

        protected void UpdateButtonKsieguj()
        {
            isWorkingNow = true;
            uxKsiegujButton.Enabled = (SchematId != 0 && DziennikId != 0);
            isWorkingNow = false;
        }

        protected void InitPresenter(IDokumentKsiegowany ADocument)
        {
            presenter = new OpPreDekretControlPresenter(ADocument, uxSublistManager);
        }

        protected void UpdateCtrlsValue()
        {
            if (isInitializing) return;
            isInitializing = true;
            try
            {
                InitKwotyValue();
                InitSchematValue();
                InitDzinnikValue();
                InitDataKsiegowaniaValue();
            }
            catch (Exception wyj)
            {
            }
            isInitializing = false;
        }

        protected void InitKwotyValue()
        {
            Wn = presenter.Wn;
            Ma = presenter.Ma;
        }

        protected void InitSchematValue()
        {
            if (presenter.SchematId != 0)
            {
                SchematId = presenter.SchematId;
            }
        }

        protected void InitDzinnikValue()
        {
            if (presenter.DziennikId!=0)
            {
                DziennikId = presenter.DziennikId;
            }
        }

        protected void InitDataKsiegowaniaValue()
        {
            if (presenter!=null)
                DataKsiegowania = presenter.DataKsiegowania;
        }

        /// <summary>
        /// Metoda zwraca informację czy blokować zmiany w danych formularza.
        /// </summary>
        /// <returns>Jeżeli true zmiany są zablokowane.</returns>
        protected bool isReadOnlySession()
        {
            if (presenter==null)
                return false;
            return presenter.Context.LoginData.ReadOnlyMode // blokada edycji, jezeli edytujemy dokument w trybie read only 
                   ||  previewMode;
        }

        #endregion Protected methods

        #region Events
        void InitSublistEvents()
        {
            uxSublistManager.ItemAdding += UxSublistManager_ItemAdding;
            uxSublistManager.ItemAdded += UxSublistManager_ItemAdded;
            uxSublistManager.ItemEdited += UxSublistManager_ItemEdited;
            uxSublistManager.ItemEditing += UxSublistManager_ItemEditing;
            uxSublistManager.ItemsDeleted += UxSublistManager_ItemsDeleted;
            DocumentForm().ValidationProvider.SetRequired(uxDataKsiegowaniaDateEdit, true);
            uxDataKsiegowaniaDateEdit.Validating += UxDataKsiegowaniaDateEdit_Validating;
            uxDataKsiegowaniaDateEdit.DateTimeChanged += UxDataKsiegowaniaDateEdit_DateTimeChanged;
            DziennikControl.DziennikDropDown.SelectedValueChanged += UxDziennikDropDown_SelectedValueChanged;
            uxSchematKsiegowyControl.SchematksiegowyDropDown.SelectedValueChanged += UxSchematKsiegowyControl_SchematksiegowyDropDown_SelectedValueChanged;
        }

        private void UxDataKsiegowaniaDateEdit_Validating(object sender, CancelEventArgs e)
        {
            if (presenter.ElementyCount != 0)
            {
                DateTime pr_date = uxDataKsiegowaniaDateEdit.DateTime;
                if (!presenter.DataWOkresie(pr_date))
                {
                    e.Cancel = true;
                    OptimaMessage msg = presenter.Context.MessageManager.GetMessage(OptimaMessageId.DataKsiegowaniaPozaOkresem);
                    uxDataKsiegowaniaDateEdit.AppendErrorMessage(msg.MessageText);
                }
            }
        }

        private void UxDataKsiegowaniaDateEdit_DateTimeChanged(object sender, EventArgs e)
        {
            uxDataKsiegowaniaDateEdit.ForceValidate();
            presenter.DataKsiegowania = DataKsiegowania;
            UxSublistManager_ItemChanged();
        }

        private void UxSchematKsiegowyControl_SchematksiegowyDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            presenter.SchematId = (int)SchematId;
            DziennikSymbol = uxSchematKsiegowyControl.DziennikSymbol;
            UpdateButtonKsieguj();
            UxSublistManager_ItemChanged();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignModeCheck.DesignMode)
            {
                uxSublistManager.RefreshData(true);
                uxSublistManager.EnablePreviewWhenReadOnly = true;
                uxSublistManager.PreviewDisabled = false;
                DziennikControl.OkresObrachunkowyID = presenter.OkresObrachunkowyID;
                uxLIPE_KontoWn.Lookup.FilterExpression = "Acc_OObId=" + presenter.OkresObrachunkowyID;
                uxLIPE_KontoMa.Lookup.FilterExpression = "Acc_OObId=" + presenter.OkresObrachunkowyID;
                uxGridSublistView.CustomColumnDisplayText += uxGridSublistView_CustomColumnDisplayText;
                InitSublistEvents();
                UpdateButtonKsieguj();
            }
        }
 
        private void uxGridSublistView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {

            if (e.Column.Name == uxKontoWnNazwa_PredekretColumn.Name)
            {
                e.DisplayText = presenter.NazwaKonta(e.Value);
            }
            else if (e.Column.Name == uxKontoMaNazwa_PredekretColumn.Name)
            {
                e.DisplayText = presenter.NazwaKonta(e.Value);
            }
            else if (e.Column.Name == uxStatusRozrachunku_PredekretKolumn.Name)
            {
                e.DisplayText = presenter.StatusRozrachunkuShortString(e.Value);
            }
        }

        private void UxDziennikDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                presenter.DziennikId = DziennikId;
                EnableReadOnlyStatusForAddAndDeleteButton();
                UpdateButtonKsieguj();
                UxSublistManager_ItemChanged();
            }
            catch (Exception ex)
            {
                DziennikControl.DziennikId = presenter.DziennikId;
                presenter.Context.MessageShower.ShowMessage(ex);
                
            }
        }

        private void UxSublistManager_ItemsDeleted(object sender, ComSublistItemsDeletedEventArgs e)
        {
            UxSublistManager_ItemChanged();
        }

        private void UxSublistManager_ItemEdited(object sender, ComSublistItemEditedEventArgs e)
        {
            UxSublistManager_ItemChanged();
        }

        private void UxSublistManager_ItemAdded(object sender, ComSublistItemAddedEventArgs e)
        {
            IDekret pred = PreDekret;
            if (pred != null) pred.Zrodlo = (int) DokumentTyp;
            
            Wn = presenter.Wn;
            Ma = presenter.Ma;
            UxSublistManager_ItemChanged();
        }

        private void UxSublistManager_ItemChanged()
        {
            UpdateReadOnlySatusOnDocument();
            EnableSaveButtonOnOwnerForm();
            Wn = presenter.Wn;
            Ma = presenter.Ma;
            SetFlagForDocumentToChanged();
        }

        /// <summary>
        /// Metoda wymusza zmiane flagi na dokumencie
        /// i oznacza formularz jako zmieniony.
        /// </summary>
        private void SetFlagForDocumentToChanged()
        {
            int tmp = presenter.DokumentKsiegowany.PreDekID;
            presenter.DokumentKsiegowany.PreDekID = tmp;
            OpEditForm frm = ParentForm as OpEditForm;
            frm.MakeDirty();

           
            var cht = frm as IChangeableSessionView;
            if (cht != null) cht.MakeDirty();
        }

        private void InitEvents()
        {
            uxDataKsiegowaniaLabel.EnabledChanged += SetVisibilityStatusData;
            uxKwotaWnLabel.EnabledChanged += SetVisibilityStatusData;
            uxKwotaMaLabel.EnabledChanged += SetVisibilityStatusData;
            uxSchematKsiegowyControl.SchematksiegowyDropDown.EnabledChanged += SetVisibilityStatusData;
            DziennikControl.DziennikDropDown.EnabledChanged += SetVisibilityStatusData;
            uxKsiegujButton.EnabledChanged += SetVisibilityStatusData;
            uxDataKsiegowaniaDateEdit.EnabledChanged += SetVisibilityStatusData;
            uxKwotaWn.EnabledChanged += SetVisibilityStatusData;
            uxKwotaMa.EnabledChanged += SetVisibilityStatusData;
            uxAddDropDownButton.EnabledChanged += SetVisibilityStatusData;
            uxDeleteButton.EnabledChanged += SetVisibilityStatusData;
            uxSublistManager.Sublist.ReadOnlyChanged += SetStatusDataEdit;
            uxKsiegujButton.ReadOnlyChanged += SetStatusDataEdit;
            uxSchematKsiegowyControl.SchematksiegowyDropDown.ReadOnlyChanged += SetStatusDataEdit;
            uxSchematKsiegowyControl.ReadOnlyChanged += SetStatusDataEdit;
            DziennikControl.DziennikDropDown.ReadOnlyChanged += SetStatusDataEdit;
            uxDataKsiegowaniaDateEdit.ReadOnlyChanged += SetStatusDataEdit;
            uxKwotaWn.ReadOnlyChanged += SetStatusDataEdit;
            uxKwotaMa.ReadOnlyChanged += SetStatusDataEdit;
            uxAddDropDownButton.ReadOnlyChanged += SetStatusDataEdit;
            uxDeleteButton.ReadOnlyChanged += SetStatusDataEdit;
        }

        /// <summary>
        /// Metoda ustawia status blokady dla przycisku i kontrolek.
        /// </summary>
        private void EnableReadOnlyStatusForAddAndDeleteButton()
        {
            uxSublistManager.AddingDisabled = InverseBoolVariable();
            uxSublistManager.EditingDisabled = false;
            if (uxSublistManager.DeletingDisabled != !isEnabled)
                uxSublistManager.DeletingDisabled = false;
        }

        /// <summary>
        ///  Metoda odwraca wartość flagi. 
        /// </summary>
        /// <returns></returns>
        private bool InverseBoolVariable()
        {
            if (!isEnabled)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Metoda uruchamia blokadę dla przycisku i kontrolek.
        /// </summary>
        private void UxDataKsiegowaniaDateEdit_ReadOnlyChanged()
        {
            EnableReadOnlyStatusForAddAndDeleteButton();
        }

        private void SetStatusDataEdit(object sender, EventArgs e)
        {
            if (isWorkingNow)
                return;
            isWorkingNow = true;
            IReadOnlySupport my_cnt = sender as IReadOnlySupport;
            Control cnt = sender as Control;
            if (my_cnt != null)
            {
                if (cnt != null && (cnt.Name == uxKwotaWn.Name || cnt.Name == uxKwotaMa.Name))
                    my_cnt.ReadOnly = true;
                else if (PreDekret !=null && PreDekret.Elementy != null && PreDekret.Elementy.Count==0 &&  cnt.Name == uxDeleteButton.Name)
                    my_cnt.ReadOnly = true;
                else my_cnt.ReadOnly = !isEnabled;
            }
            UxDataKsiegowaniaDateEdit_ReadOnlyChanged();
            isWorkingNow = false;
        }

        private void SetVisibilityStatusData(object sender, EventArgs e)
        {
            if (isWorkingNow)
                return;
            isWorkingNow = true;
            Control my_cnt = sender as Control;
            if (my_cnt != null)
            {
                if (my_cnt.Name == uxKwotaWn.Name || my_cnt.Name == uxKwotaMa.Name)
                { }
                else
                    my_cnt.Enabled = isEnabled;
            }
            UxDataKsiegowaniaDateEdit_ReadOnlyChanged();
            isWorkingNow = false;
        }

        #endregion Events

        #region Designer properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpSchematKsiegowyControl SchematKsiegowyControl { get { return uxSchematKsiegowyControl; } }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpDziennikControl DziennikControl { get { return uxDziennikControl; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpSublistGrid SublistGrid { get { return uxGrid; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpDropDownButton AddDropDownButton { get { return uxAddDropDownButton; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpButton EditButton { get { return uxEditButton; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpButton DeleteButton { get { return uxDeleteButton; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpLabel DataKsiegowaniaLabel { get { return uxDataKsiegowaniaLabel; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpLabel KwotaWnLabel { get { return uxKwotaWnLabel; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpLabel KwotaMaLabel { get { return uxKwotaMaLabel; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpDateEdit DataKsiegowaniaDateEdit { get { return uxDataKsiegowaniaDateEdit; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpCurrencyEdit KwotaWn { get { return uxKwotaWn; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpCurrencyEdit KwotaMa { get { return uxKwotaMa; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public OpButton KsiegujButton { get { return uxKsiegujButton; } }

        /// <summary>
        /// Typ dokumentu, np e_op_DokumentTraNag
        /// </summary>
        [DefaultValue(SchematKsiegowyDataSource.TypDokumentu.undefined)]
        [Description("Typ dokumentu, np e_op_DokumentTraNag")]
        [Category("KH")]
        public SchematKsiegowyDataSource.TypDokumentu DokumentTyp
        {
            get { return uxSchematKsiegowyControl.DokumentTyp; }
            set { uxSchematKsiegowyControl.DokumentTyp = value; }
        }

        /// <summary>
        /// Pod typ dokumentu, np dla typu e_op_DokumentVatNag {1,2} czyli rejestr sprzedaży lub zakupu
        /// </summary>
        [Category("KH")]
        [Description("Pod typ dokumentu, np dla typu e_op_DokumentVatNag {1,2} czyli rejestr sprzedaży lub zakupu")]
        [DefaultValue(0)]
        public long DokumentPodTyp
        {
            get { return uxSchematKsiegowyControl.DokumentPodTyp; }
            set { uxSchematKsiegowyControl.DokumentPodTyp = value; }
        }

        /// <summary>
        /// Dokument księgowany, np IVAT, IDokumentHAMAG
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        [Browsable(false)]
        [Category("KH")]
        [Description("Dokument księgowany, np IVAT, IDokumentHAMAG")]
        public IDokumentKsiegowany DokumentKsiegowany
        {
            get { return (presenter==null) ? null : presenter.DokumentKsiegowany; }
            set { InitPresenter(value);
            EnableReadOnlyStatusForAddAndDeleteButton();
            NieRejestrujOperacjiStandardowych(StandaloneWindow);
            }
        }

        /// <summary>
        /// Predekret dokumentu księgowanego.
        /// </summary>
        [Description("PreDekretLink")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("KH")]
        [Browsable(false)]
        protected CDNKH.IDekret PreDekret
        {
            get { return (presenter == null) ? null : (presenter.DokumentKsiegowany == null) ? null : presenter.PreDekret; }
        }

        /// <summary>
        /// Data Ksiegowania - wymagana do pobrania schematu.
        /// </summary>
        [Category("KH")]
        [Description("Data księgowania")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(false)]
        public DateTime? DataKsiegowania
        {
            get
            {
                return uxDataKsiegowaniaDateEdit.DateTime;
            }
            set
            {
                uxDataKsiegowaniaDateEdit.DateTime = value.Value;
            }
        }

        [Description("DziID")]
        [Category("KH")]
        public long? DziennikId
        {
            get { return uxDziennikControl.DziennikId; }
            set { uxDziennikControl.DziennikId = value; }
        }

        [Description("Symbol Dziennika Księgowego")]
        [Category("KH")]
        public String DziennikSymbol
        {
            get { return uxDziennikControl.Symbol; }
            set { uxDziennikControl.Symbol = value; }
        }

        [Description("SchematId")]
        [Category("KH")]
        public long SchematId
        {
            get { return uxSchematKsiegowyControl.SchematId; }
            set { uxSchematKsiegowyControl.SchematId = value; }
        }

        [Description("Kwota Wn")]
        [Category("KH")]
        public Decimal Wn
        {
            get
            {
                return (decimal) (uxKwotaWn.EditValue ?? 0m);
            }
            set
            {
                uxKwotaWn.EditValue = value;
            }
        }

        [Category("KH")]
        [Description("Kwota Ma")]
        public Decimal Ma
        {
            get
            {
                if (uxKwotaMa.EditValue != null)
                    return (decimal)uxKwotaMa.EditValue;
                else return 0;
            }
            set
            {
                uxKwotaMa.EditValue = value;
            }
        }

        #endregion Designer properties

        #region Private methods
        /// <summary>
        /// Metoda Enable Zapisz przycisk.
        /// </summary>
        protected void EnableSaveButtonOnOwnerForm()
        {
            OpButton myButton = SaveButton;
            if (myButton!=null)
            {
                myButton.ReadOnly = false;
                myButton.Enabled = true;

            }
        }
        /// <summary>
        /// Metoda disable Zapisz przycisk.
        /// </summary>
        protected void DisableSaveButtonOnOwnerForm()
        {
            OpButton myButton = SaveButton;
            if (myButton != null)
            {
                myButton.ReadOnly = true;
                myButton.Enabled = false;

            }
        }
        /// <summary>
        /// Metoda zwraca referencję do przycisku zapisu
        /// </summary>
        protected OpButton SaveButton
        {
            get
            {
                OpButton myButton = null;
                if (mainSaveButton==null)
                {
                    OpEditForm myForm = this.ParentForm as OpEditForm;
                    myButton = myForm.AcceptButton as OpButton;
                }
                else myButton = mainSaveButton;
                return myButton;
            }
        }
        /// <summary>
        /// metoda zwraca status readOnly dla
        /// przycisku "Zaspisz"
        /// </summary>
        protected bool SaveButtonReadOnly
        {
            get
            {
                bool res = true;
                OpButton myButton = SaveButton;
                res = (myButton != null) ? myButton.ReadOnly : res;
                if (!res && StandaloneWindow)
                {
                    int dokumentDekID = DokumentKsiegowany.DekID;
                    if (dokumentDekID == 0)
                        res = false;
                    else res = true;
                }
                return res;
            }
        }




        protected void EnableGridButtons()
        {
            uxAddDropDownButton.ReadOnly = false;
            uxEditButton.ReadOnly = false;
            uxDeleteButton.ReadOnly = false;
        }

        /// <summary>
        /// Predekretacja 
        /// </summary>
        public void PreKsieguj()
        {
            // Wymagane dane przy wywołaniu schematów.
            if (SchematId == 0 || DziennikId == 0)
                return;

            // Wywołanie schematu dekretującego...
            if (!presenter.DataKsiegowaniaWOkresie(true))
                return;

            if (DokumentKsiegowany.PodlegaPredekretacji == 0)
                return;

            if (DokumentKsiegowany.Zatwierdzony <= 0)
                return;
            presenter.SchematId = SchematId;
            presenter.DziennikId = DziennikId;
            presenter.DataKsiegowania = DataKsiegowania;
            DateTime dataksiegowania = presenter.DataKsiegowania.Value;

            session = presenter.Context.LoginData.Login.CreateSession();

            ISerwisKsiegowy pre = session.CreateObject("CDN.SerwisKsiegowy", null) as ISerwisKsiegowy;

            OpEditForm frm = ParentForm as OpEditForm;
            ksiegowanie = true;
            DodajWymusKsiegowanieNaDokumencie();
            NieRejestrujOperacjiStandardowych(StandaloneWindow);
            SchematLookupView slv = new SchematLookupView(frm.Context, session, pre,
                                                          BookKeepingOperationType.PrePosting,
                                                          dataksiegowania,
                                                          DokumentKsiegowany,
                                                          new object[] { DokumentKsiegowany.ID },
                                                          (int) uxSchematKsiegowyControl.SchematId,
                                                          (int) DokumentTyp,
                                                          (int) DokumentPodTyp,
                                                          "",
                                                          null,
                                                          null);

            slv.Ksieguj(frm);
            ksiegowanie = false;
            IDekret pred = PreDekret;
            
            if (pred != null)
                pred.NumerujDekret();

            switch (DokumentTyp)
            {
                case Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Payments:
                case Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.Corrections_and_Refunds_From_Customers:
                    if (pred != null)
                        pred.Parameters = 70;
                    break;
            }


            
            DataKsiegowania = presenter.DataKsiegowania;

            #region Odświeżenie presentera i danych dokumentu
            OdswiezDokumentPoPredekretacji();
            #endregion
            

            pred = null;
            slv.Dispose();
        }



        private void uxKsiegujButton_Click(object sender, EventArgs e)
        {
            bool tmp_islocked = isLocked;
            try
            {
                PreKsieguj();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ksiegowanie = false;
                EnableGridButtons();
                if (tmp_islocked)
                {
                    OpEditForm frm = DocumentForm();
                    if (frm != null)
                    {
                        isLocked = true;
                        frm.DisableEditing();
                    }
                }
                else
                {
                    UpdateReadOnlySatusOnDocument();
                }
                EnableSaveButtonOnOwnerForm();
            }
        }

        private void DodajWymusKsiegowanieNaDokumencie()
        {
            if (StandaloneWindow)
                return;
            
            OnBeforeSaveDocument(EventArgs.Empty);
            OpEditForm frm = ParentForm as OpEditForm;
            var sessionView = frm as IChangeableSessionView;

            if (sessionView != null)
            {
                sessionView.MakeDirty();
                frm.MakeDirty();
                DokumentKsiegowany.Predekretowany = 3;

                try
                {
                    sessionView.Session.Save();
                    DokumentKsiegowany.Predekretowany = 0;
                }
                catch (Exception ex)
                {
                    DokumentKsiegowany.Predekretowany = 0;
                    throw ex;
                }
                try
                {
                    refreshDokumentKsiegowany = false;
                    frm.OnSaved(false);
                }
                catch (Exception ex)
                {
                    refreshDokumentKsiegowany = true;
                }
            }
        }

        private void OdswiezDokumentPoPredekretacji()
        {
          
            presenter.ReloadData(); // odśiweżamy stan predekretu w kontrolce
            
            // odśiwżamy Wartsocii Wn i Ma- określane na bazie odliczonego przedektretu
            Wn = presenter.Wn;
            Ma = presenter.Ma;

            // ładujemy niektóre atybuty
            InitDzinnikValue();

           
            OpEditForm frm = ParentForm as OpEditForm;
            if (frm != null)
                frm.ReloadData();

            // oraz flagę Dirty
            var sessionView = frm as IChangeableSessionView;
            if (sessionView != null)
                sessionView.MakeDirty();


                OnAfterSaveDocument(EventArgs.Empty);
        }

        private void uxAddForm_Click(object sender, EventArgs e)
        {
            ListAddMode prev_mode = uxSublistManager.DefaultAddMode;
            uxSublistManager.DefaultAddMode = ListAddMode.Form;
            uxSublistManager.AddNewItem();
            uxSublistManager.DefaultAddMode = prev_mode;
        }

        private void uxAddInPlace_Click(object sender, EventArgs e)
        {
            ListAddMode prev_mode = uxSublistManager.DefaultAddMode;
            uxSublistManager.DefaultAddMode = ListAddMode.InPlace;
            uxSublistManager.AddNewItem();
            uxSublistManager.DefaultAddMode = prev_mode;
        }

        private static readonly object beforeSaveDocumentEvent = new object();
        private static readonly object afterSaveDocumentEvent = new object();

        // Zdarzenie przed zapisem dokumentu w oknie wykorzystującym tę kontrolkę
        public event EventHandler BeforeSaveDocument
        {
            add { Events.AddHandler(beforeSaveDocumentEvent, value); }
            remove { Events.RemoveHandler(beforeSaveDocumentEvent, value); }
        }
        protected void OnBeforeSaveDocument(EventArgs e)
        {
            EventHandler eh = Events[beforeSaveDocumentEvent] as EventHandler;
            if (eh != null)
                eh(this, e);
        }

        // Zdarzenie po zapisie dokumentu w oknie wykorzystującym tę kontrolkę
        public event EventHandler AfterSaveDocument
        {
            add { Events.AddHandler(afterSaveDocumentEvent, value); }
            remove { Events.RemoveHandler(afterSaveDocumentEvent, value); }
        }
        protected void OnAfterSaveDocument(EventArgs e)
        {
            EventHandler eh = Events[afterSaveDocumentEvent] as EventHandler;
            if (eh != null)
                eh(this, e);
        }

        protected void NieRejestrujOperacjiStandardowych(bool nieRejestruj)
        {
            if (!nieRejestruj)
                return; 

            dynamic dokument = DokumentKsiegowany;
            if (dokument != null) 
            {
                // Zablokowanie rejestracji operacji standardowych na dokumencie
                IStempel stempel = dokument.Stempel;
                if (stempel != null)
                    stempel.NieRejestrujOperacjiStandardowych = 1;
            }
        }

        /// <summary>
        /// Metoda zwraca informację czy kontrolka jest w stanie Enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
        }
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            uxGrid.SaveDefaultSettings(settings);
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            uxGrid.LoadDefaultSettings(settings);
        }
        #endregion  
    }
}
