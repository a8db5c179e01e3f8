/*
 * A ribbon group for the accounting-office screens that opens the related office views and keeps
 * named grid layouts ("widoki") for the current grid. The host form passes a six-element parameter
 * array. SprawdzModuly reads it and hides the buttons the flags forbid, plus the button for the
 * view already open. ShowView sends the same array, in the same order, to the next view it opens,
 * so each form in the chain rebuilds the group from it. Saved layouts are stored in the form's
 * ViewSettings.Operator under keys "{ViewId}_{GridName}_{LayoutName}". ZaladujWidoki turns each
 * such key into a button, and item_Click restores the layout behind the clicked button.
 */
using System;
    using System.Collections.Generic;
    using Optima.Common.Logic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls.Ribbon;
namespace Optima.Common.View.WinForms.Components.BiuroRachunkowe
{
    /// <summary>
    /// Klasa określająca zakładkę "Biuro rachunkowe" 
    /// </summary>
    public  class OpBRRibbonPageGroup : OpRibbonPageGroup
    {
        #region Constructors...
        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public OpBRRibbonPageGroup()
            : base()
        {
            // Context and form start out null here; the second constructor fills them in after
            // this body has run.
            currentContext = null;
            currentForm = null;
            this.CzyZarzadzaModulami = true;
              this.CzyZarzadzaOpiekunami = true;
            this.CzyZarzadzaFirmami = true;
            this.CzyNaSesji = true;
           
            this.DataBazowaList = null;
            this.CzyZmienilismyBaze = false;
            this.InitializeComponent();
           
        }

        /// <summary>
        /// Konstruktor z kontekstem aplikacji
        /// </summary>
        /// <param name="currentContext">Bierzący kontekst</param>
        /// <param name="currentForm">Bieżący formularz</param>
        public OpBRRibbonPageGroup(ViewContext currentContext, Form currentForm)
            : this()
        {
            this.currentContext = currentContext;
            this.currentForm = currentForm;
           
        }
        /// <summary>
        /// Must be called after currentForm is set and its Parameter holds the array built by
        /// ShowView; otherwise the casts or index reads throw. Index order is fixed: 0 base list, 1
        /// modules flag, 2 caretakers flag, 3 companies flag, 4 database dictionary, 5 session
        /// flag.
        /// </summary>
        public void SprawdzModuly()
        {
            object[] PackedParameters = (object[])((OpForm)currentForm).Parameter;
            this.DataBazowaList = PackedParameters[0];
            this.CzyZarzadzaModulami=(bool)PackedParameters[1];
            this.CzyZarzadzaOpiekunami = (bool)PackedParameters[2];
            this.CzyZarzadzaFirmami = (bool)PackedParameters[3];
            this.DatabaseList = (Dictionary<string, ModuleCollection>)PackedParameters[4];
            this.CzyNaSesji = (bool)PackedParameters[5];
            // Hiding only ever narrows visibility; a flag that is true leaves the button in
            // whatever state the designer gave it.
            if (!CzyZarzadzaModulami) this.uxRibbonCRM.Visibility = BarItemVisibility.Never;
            if (!CzyZarzadzaOpiekunami) this.uxRibbonOBD.Visibility = BarItemVisibility.Never;
            // One flag controls two buttons, so both the Ewidencja and the VAT button disappear
            // together.
            if (!CzyZarzadzaFirmami)
            {
                this.uxRibbonEwidencja.Visibility = BarItemVisibility.Never;
                this.uxRibbonVAT.Visibility = BarItemVisibility.Never;
            }
            if (!this.CzyNaSesji) this.uxRibbonZapisyKsiegowe.Visibility = BarItemVisibility.Never;
            // Runs last so that the view-specific hiding is added on top of the permission-based
            // hiding above.
            CheckViewVisibility(((OpForm)currentForm).ViewId);

        }
        #endregion Constructors...
/// <summary>
/// Rebuilds the Widoki submenu from the layouts stored for the current form and grid; OrganizeView
/// calls it again to refresh the list after its dialog closes.
/// </summary>
public void ZaladujWidoki()
        {
            if (currentForm != null)
            {
                OpRibbonForm ActForm = (OpRibbonForm)currentForm;
                // This if has no braces, so it controls the whole block below: on the
                // serial-operations view the submenu is not rebuilt at all.
                if (ActForm.ViewId!=ViewId.BRRolaOSform)
                
              if (this.CurrentListGridView != null)
                {
                    // Clearing first keeps repeated calls from piling up duplicate buttons; the
                    // Save and Organize entries are then put back as the first two links.
                    uxRibbonWidoki.ClearLinks();
                    // Items are registered with the form's ribbon as well as linked into the
                    // submenu, so they belong to that ribbon's item collection.
                    ActForm.Ribbon.Items.Add(uxZapiszRibbonButton);
                    ActForm.Ribbon.Items.Add(uxOrganizujRibbonButton);
                    uxRibbonWidoki.AddItem(uxZapiszRibbonButton); 
                    uxRibbonWidoki.AddItem(uxOrganizujRibbonButton);
                    if (ActForm.ViewSettings != null)
                    {
                        // Example: for view V and grid "g1" the prefix is "V_g1_", and a stored
                        // key "V_g1_Monthly" produces a button captioned "Monthly".
                        string WzorzecClucza = string.Format("{0}_{1}_", ActForm.ViewId, this.CurrentListGridView.Name);
                        foreach (string item in ActForm.ViewSettings.Operator.GetKeys())
                        {
                            // Strict length comparison skips a key equal to the bare prefix, which
                            // would give an empty caption; keys with empty stored values are
                            // skipped too, so cleared layouts produce no button.
                            if (item.Length > WzorzecClucza.Length && ActForm.ViewSettings.Operator[item] != "")
                            {
                                string WzorzecTest = item.Substring(0, WzorzecClucza.Length);
                                if (WzorzecTest == WzorzecClucza)
                                {
                                    string WzorzecUkrojka = item.Substring(WzorzecClucza.Length);
                                    AddWidokButton(WzorzecUkrojka);
                                }
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Creates a button whose caption is the layout name, so item_Click can later rebuild the
        /// full key from that caption.
        /// </summary>
        private void AddWidokButton(string napis)
        {
            OpRibbonButton Actbut = new OpRibbonButton();
            Actbut.Caption = napis;
            Actbut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.item_Click);
           
            ((OpRibbonForm)currentForm).Ribbon.Items.Add(Actbut);
            this.uxRibbonWidoki.ItemLinks.Add(Actbut);
        }

        /// <summary>
        /// Relies on the button caption matching the key suffix exactly; the key is rebuilt as
        /// prefix plus caption and its stored value is assigned as the grid layout.
        /// </summary>
        public void item_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraBars.BarItem item = e.Item;
            // CurrentListGridView must be set before any layout button is clicked, because its
            // Name is read here without a check.
            string WzorzecClucza = string.Format("{0}_{1}_", ((OpRibbonForm)currentForm).ViewId, this.CurrentListGridView.Name);
            if (((OpRibbonForm)currentForm).ViewSettings != null)
                if (((OpRibbonForm)currentForm).ViewSettings.Operator != null)
                    this.CurrentListGridView.GridLayout = ((OpRibbonForm)currentForm).ViewSettings.Operator[WzorzecClucza + e.Item.Caption];
            // Refresh runs even when no settings are available, in which case the grid simply
            // redraws with its existing layout.
            this.CurrentListGridView.Refresh();
           }


        /// <summary>
        /// Konstruktor Designer..
        /// </summary>
        public OpBRRibbonPageGroup(System.ComponentModel.IContainer container)
        {
            // The designer constructor registers the group with the container and sets the same
            // defaults as the default constructor, but it leaves context and form unset until the
            // properties below assign them.
            container.Add((System.ComponentModel.IComponent)this);
            this.CzyZarzadzaModulami = true;
            this.CzyZarzadzaOpiekunami = true;
            this.CzyZarzadzaFirmami = true;
            this.CzyNaSesji = true;
            this.DataBazowaList = null;
            this.CzyZmienilismyBaze = false;
            this.InitializeComponent();
        }
        #region properties...
        /// <summary>
        /// Metoda pobierająca i ustawiajaca bierzący grid dla którego chce się
        /// ładować lub tworzyć widoki używając funkcji takich jak LoadView lub InvokeStore
        /// </summary>
        public Optima.Common.View.WinForms.Controls.GridViews.OpGridListView CurrentListGridView
        {
            // The grid chosen here decides which stored keys ZaladujWidoki, SaveView, OrganizeView
            // and item_Click work with, since its Name is part of every key.
            get { return CurrGrid; }
            set { CurrGrid = value; }
        }
        /// <summary>
        /// Właściwość określająca widoczność grupy widoków
        /// </summary>
        public BarItemVisibility WidokiVisibility
        {
            get { return uxRibbonWidoki.Visibility; }
            set { uxRibbonWidoki.Visibility = value; }
        }
        #region Właściwości publiczne komponentu...

        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku OBD w biurze rachunkowym
        /// </summary>
        public OpRibbonButton OBDButton
        {
            get { return uxRibbonOBD; }
        }
        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku CRM w biurze rachunkowym
        /// </summary>
        public OpRibbonButton CRMButton
        {
            get { return uxRibbonCRM; }
        }
        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku Operacji Seryjnych w biurze rachunkowym
        /// </summary>
        public OpRibbonButton OperacjeSeryjneButton
        {
            get { return uxRibbonOperacjeSeryjne; }
        }
        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku Ewidencyjnego w biurze rachunkowym
        /// </summary>
        public OpRibbonButton EwidencjaButton
        {
            get { return uxRibbonEwidencja; }
        }
        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku VATowskiego w biurze rachunkowym
        /// </summary>
        public OpRibbonButton VATButton
        {
            get { return uxRibbonVAT; }
        }
        /// <summary>
        /// Właściwość ustalająca widoczność bieżącego widoku zapisów ksiegowych w biurze rachunkowym
        /// </summary>
        public OpRibbonButton ZapisyKsiegoweButton
        {
            get { return uxRibbonZapisyKsiegowe; }
        }
         /// <summary>
         /// Exposes the Widoki submenu so callers can reach it alongside the other buttons.
         /// </summary>
         public OpRibbonSubItem WidokiButton
        {
            get { return uxRibbonWidoki; }
        }
        #endregion
        /// <summary>
        /// Obiekt kontekstu aplikacji
        /// </summary>
        public ViewContext CurrentContext
        {
            get { return currentContext; }
            set { currentContext = value; }
        }

        /// <summary>
        /// Obiekt bieżącego formularza
        /// </summary>
        public Form CurrentForm
        {
            get { return currentForm; }
            set { currentForm = value; }
        }
        /// <summary>
        /// Właściwość informująca czy zostałą wywołana zmiana bazy
        /// </summary>
        public bool CzyZmienicBaze {
            // Read-only view of the flag that the CRM, VAT, Ewidencja, accounting-entries and OBD
            // click handlers set to true before they open their views.
            get { return CzyZmienilismyBaze; }
          }
        /// <summary>
        /// Obsługa wyłączania pozycji miejsza menu w momencie braku
        /// wybranych danych na formatce
        /// </summary>
        public void EnableButtonsOnNoDataSelected(OpBarItemDisabler itemDisabler)
        {
            // Every one of the seven items is registered with the same false argument, so all of
            // them get identical treatment from the disabler when nothing is selected.
            itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonCRM, false);
            itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonOBD, false);
            itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonOperacjeSeryjne, false);
            itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonVAT, false);
            itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonEwidencja, false);
           itemDisabler.SetDisableOnNoDataSelected(this.uxRibbonWidoki,false);
            itemDisabler.SetDisableOnNoDataSelected(uxRibbonZapisyKsiegowe, false);
        }
        #endregion

        #region Zdarzenia bieżącego obiektu...
        /// <summary>
        /// Unlike the other view buttons, this one neither sets the change flag nor raises
        /// AfterShowViewEvent before it opens its view.
        /// </summary>
        private void uxRibbonOperacjeSeryjne_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
       
{
            ShowView(ViewId.BRRolaOSform);

        }

        private void uxRibbonCRM_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
{
    // The flag is set and the parent is notified before the new view is shown, so a listener sees
    // CzyZmienicBaze as true while it handles the event.
    this.CzyZmienilismyBaze = true;
    if (this.AfterShowViewEvent != null)
        this.AfterShowViewEvent();

            ShowView(ViewId.BRCRMForm);
        }

        private void uxRibbonVAT_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
       
{
    this.CzyZmienilismyBaze = true;
    if (this.AfterShowViewEvent != null)
        this.AfterShowViewEvent();

            ShowView(ViewId.BRVatList);
        }

        private void uxEwidencjaRibbonButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
       
{
    this.CzyZmienilismyBaze = true;
    if (this.AfterShowViewEvent != null)
        this.AfterShowViewEvent();

            ShowView(ViewId.BREwidForm);
        }

        private void uxRibbonZapisyKsiegowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.CzyZmienilismyBaze = true;
            if (this.AfterShowViewEvent != null)
                this.AfterShowViewEvent();
            // The accounting type from configuration picks the list: 1, 2 and 3 each map to a
            // different journal view. Any other value shows nothing, although the flag and the
            // event have already fired.
            switch (OptimaContext.Instance.ConfigAccess.TypKsiegowosci)
            {
                case 1: ShowView(ViewId.BRKHList); break;
                case 2: ShowView(ViewId.BRRKList); break;

                case 3: ShowView(ViewId.BRPKPiRList); break;

            }
         }

        /// <summary>
        /// Event informujący komponent rodzica, że dany widok jest wyświetlany
        /// </summary>
        public event AfterShowViewHandler AfterShowViewEvent;
         
        private void uxRibbonOBD_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.CzyZmienilismyBaze = true;
            if (this.AfterShowViewEvent != null)
                this.AfterShowViewEvent();

            ShowView(ViewId.BROBDForm);
        }
        #endregion

        #region Metody publiczne komponentu...

        /// <summary>
        /// Packs the state in the exact order SprawdzModuly unpacks it. Adding or reordering an
        /// element requires changing both methods together, or every opened view reads the wrong
        /// values.
        /// </summary>
        private void ShowView(ViewId viewId)
        {

            currentContext.ViewManager.BrViewShower.ShowBrView(viewId, currentForm, new object[]{DataBazowaList,CzyZarzadzaModulami,CzyZarzadzaOpiekunami,CzyZarzadzaFirmami,DatabaseList,CzyNaSesji});
        }

       
        /// <summary>
        /// Hides the button that would reopen the view already shown. The accounting-entries button
        /// is hidden on every view except serial operations, where the Widoki submenu is hidden
        /// instead.
        /// </summary>
        private void CheckViewVisibility(ViewId listId)
        {
            if (listId == ViewId.BRRolaOSform)
            {
                this.uxRibbonOperacjeSeryjne.Visibility = BarItemVisibility.Never;
                this.uxRibbonWidoki.Visibility = BarItemVisibility.Never;
            }
            else if (listId == ViewId.BRCRMForm)
                this.uxRibbonCRM.Visibility = BarItemVisibility.Never;
            else if (listId == ViewId.BRVatList)
                this.uxRibbonVAT.Visibility = BarItemVisibility.Never;
            else if (listId == ViewId.BREwidForm)
                this.uxRibbonEwidencja.Visibility = BarItemVisibility.Never;
            else if (listId == ViewId.BROBDForm)
                this.uxRibbonOBD.Visibility = BarItemVisibility.Never;
            // Example: on the CRM form both the CRM button and the accounting-entries button end
            // up hidden; on the serial-operations form the accounting-entries button stays
            // visible.
            if (listId != ViewId.BRRolaOSform)
            {
                this.uxRibbonZapisyKsiegowe.Visibility = BarItemVisibility.Never;
            }
       }

        private void SaveView(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            
        {
           
              // The dialog receives the submenu and context, and using disposes it after it
              // closes, whether it returned OK or not.
              using (BRZapiszWidokForm formularz = new BRZapiszWidokForm(uxRibbonWidoki,currentContext))
        {
            if (formularz.ShowDialog(currentForm) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                        string Napis=formularz.ViewName;
                        // An empty name stores nothing and adds no button.
                        if (Napis!="")
                        {
                        // The same key format as in ZaladujWidoki, so a layout saved here is found
                        // again the next time the list is rebuilt.
                        string Klucz = string.Format("{0}_{1}_{2}", ((OpForm)currentForm).ViewId, this.CurrentListGridView.Name, Napis);
                          ((OpForm)currentForm).ViewSettings.Operator[Klucz] = this.CurrentListGridView.GridLayout;
                              // The button is added directly rather than through a full reload, so
                              // the new entry appears at once at the end of the submenu.
                              OpRibbonButton Actbut = new OpRibbonButton();
                            Actbut.Caption = Napis;
                        Actbut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.item_Click);
                        ((OpRibbonForm)currentForm).Ribbon.Items.Add(Actbut);
                        this.uxRibbonWidoki.ItemLinks.Add(Actbut);
                        }

                }  catch (Exception ex)
                {
                    // Any error while storing the layout or adding the button is only shown to the
                    // user in a message box; no further handling follows.
                    MessageBox.Show(currentForm, ex.Message);
                }

            }
        }

        }

        
        
        /// <summary>
        /// Gives the organize dialog the key prefix of the current form and grid, so it works only
        /// on this grid's layouts. The submenu is rebuilt afterwards from whatever the settings
        /// then hold.
        /// </summary>
        private void OrganizeView(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            
        {
            string WzorzecClucza = string.Format("{0}_{1}_", ((OpRibbonForm)currentForm).ViewId, this.CurrentListGridView.Name);
            using (BROrganizujWidokiForm formularz = new BROrganizujWidokiForm((OpForm)currentForm,WzorzecClucza))
        {
                // The dialog is shown without an owner, unlike the save dialog, which passes
                // currentForm.
                formularz.ShowDialog();
                
        } ZaladujWidoki();
        }
        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpBRRibbonPageGroup));
            this.uxRibbonCRM = new OpRibbonButton();
            this.uxRibbonOBD = new OpRibbonButton();
            this.uxRibbonOperacjeSeryjne = new OpRibbonButton();
            this.uxRibbonVAT = new OpRibbonButton();
            this.uxRibbonEwidencja = new OpRibbonButton();
            this.uxRibbonZapisyKsiegowe = new OpRibbonButton();
            this.uxRibbonWidoki = new OpRibbonSubItem();
            this.uxZapiszRibbonButton = new OpRibbonButton();
            this.uxOrganizujRibbonButton = new OpRibbonButton();
           
            // 
            // uxRibbonCRM
            // 
            resources.ApplyResources(this.uxRibbonCRM, "uxRibbonCRM");
            this.uxRibbonCRM.Id = 2000001;
            this.uxRibbonCRM.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonCRM.ImageOptions.Image")));
            this.uxRibbonCRM.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonCRM.ImageOptions.LargeImage")));
            this.uxRibbonCRM.Name = "uxRibbonCRM";
            this.uxRibbonCRM.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonCRM_ItemClick);
            // 
            // uxRibbonOBD
            // 
            resources.ApplyResources(this.uxRibbonOBD, "uxRibbonOBD");
            this.uxRibbonOBD.Id = 2000002;
            this.uxRibbonOBD.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonOBD.ImageOptions.Image")));
            this.uxRibbonOBD.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonOBD.ImageOptions.LargeImage")));
            this.uxRibbonOBD.Name = "uxRibbonOBD";
            this.uxRibbonOBD.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonOBD_ItemClick);
            // 
            // uxRibbonOperacjeSeryjne
            // 
            resources.ApplyResources(this.uxRibbonOperacjeSeryjne, "uxRibbonOperacjeSeryjne");
            this.uxRibbonOperacjeSeryjne.Id = 2000000;
            this.uxRibbonOperacjeSeryjne.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonOperacjeSeryjne.ImageOptions.Image")));
            this.uxRibbonOperacjeSeryjne.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonOperacjeSeryjne.ImageOptions.LargeImage")));
            this.uxRibbonOperacjeSeryjne.Name = "uxRibbonOperacjeSeryjne";
            this.uxRibbonOperacjeSeryjne.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonOperacjeSeryjne_ItemClick);
            // 
            // uxRibbonVAT
            // 
            resources.ApplyResources(this.uxRibbonVAT, "uxRibbonVAT");
            this.uxRibbonVAT.Id = 2000003;
            this.uxRibbonVAT.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonVAT.ImageOptions.Image")));
            this.uxRibbonVAT.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonVAT.ImageOptions.LargeImage")));
            this.uxRibbonVAT.Name = "uxRibbonVAT";
            this.uxRibbonVAT.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonVAT_ItemClick);
            // 
            // uxRibbonEwidencja
            // 
            resources.ApplyResources(this.uxRibbonEwidencja, "uxRibbonEwidencja");
            this.uxRibbonEwidencja.Id = 2000004;
            this.uxRibbonEwidencja.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonEwidencja.ImageOptions.Image")));
            this.uxRibbonEwidencja.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonEwidencja.ImageOptions.LargeImage")));
            this.uxRibbonEwidencja.Name = "uxRibbonEwidencja";
            this.uxRibbonEwidencja.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxEwidencjaRibbonButton_ItemClick);
            //
            //uxRibbonZapisyKsiegowe
            //
            resources.ApplyResources(this.uxRibbonZapisyKsiegowe, "uxRibbonZapisyKsiegowe");
            this.uxRibbonZapisyKsiegowe.Id = 2000010;
            this.uxRibbonZapisyKsiegowe.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRibbonZapisyKsiegowe.ImageOptions.Image")));
            this.uxRibbonZapisyKsiegowe.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxRibbonZapisyKsiegowe.ImageOptions.LargeImage")));
            this.uxRibbonZapisyKsiegowe.Name = "uxRibbonZapisyKsiegowe";
            this.uxRibbonZapisyKsiegowe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbonZapisyKsiegowe_ItemClick);

            // 
            // uxRibbonWidoki
            // 
            resources.ApplyResources(this.uxRibbonWidoki, "uxRibbonWidoki");
            this.uxRibbonWidoki.Id = 2000008;
            this.uxRibbonWidoki.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.uxZapiszRibbonButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.uxOrganizujRibbonButton)});
            this.uxRibbonWidoki.Name = "uxRibbonWidoki";
            // 
            // uxZapiszRibbonButton
            // 
            resources.ApplyResources(this.uxZapiszRibbonButton, "uxZapiszRibbonButton");
            this.uxZapiszRibbonButton.Id = 2000006;
            this.uxZapiszRibbonButton.Name = "uxZapiszRibbonButton";
            this.uxZapiszRibbonButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveView);
            // 
            // uxOrganizujRibbonButton
            // 
            resources.ApplyResources(this.uxOrganizujRibbonButton, "uxOrganizujRibbonButton");
            this.uxOrganizujRibbonButton.Id = 2000007;
            this.uxOrganizujRibbonButton.Name = "uxOrganizujRibbonButton";
            this.uxOrganizujRibbonButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OrganizeView);
            // 
            // OpBRRibbonPageGroup
            // 
            this.ItemLinks.Add(this.uxRibbonOBD);
            this.ItemLinks.Add(this.uxRibbonCRM);
            this.ItemLinks.Add(this.uxRibbonOperacjeSeryjne);
            this.ItemLinks.Add(this.uxRibbonVAT);
            this.ItemLinks.Add(this.uxRibbonEwidencja);
            this.ItemLinks.Add(this.uxRibbonZapisyKsiegowe);
            this.ItemLinks.Add(this.uxRibbonWidoki);
            resources.ApplyResources(this,"$this");
            this.Visible = false;
       }

        #endregion

        /// <summary>
        /// Dispose..
        /// </summary>
        /// <param name="disposing">Status dispose</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container field is disposed here; the ribbon items are left to the
            // base class and the ribbon they were added to.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Backing field for CurrentListGridView; its Name forms the middle part of every layout
        /// key.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView CurrGrid;
        private ViewContext currentContext;
        private System.Windows.Forms.Form currentForm;
        /// <summary>
        /// The four permission flags start as true and are overwritten from the parameter array; a
        /// false value hides the matching buttons in SprawdzModuly.
        /// </summary>
        private bool CzyZarzadzaModulami;
        private bool CzyZarzadzaOpiekunami;
        private bool CzyZarzadzaFirmami;
        private bool CzyNaSesji;
        /// <summary>
        /// Not read here apart from being passed on; it is copied from index 0 and handed back
        /// unchanged to the next view.
        /// </summary>
        private object DataBazowaList;

        /// <summary>
        /// Stored from index 4 and forwarded in the same position by ShowView.
        /// </summary>
        private Dictionary<string, ModuleCollection> DatabaseList;

        /// <summary>
        /// Becomes true once a view-switching button sets it, and nothing in the class resets it
        /// afterwards.
        /// </summary>
        private bool CzyZmienilismyBaze = false;

        private System.ComponentModel.IContainer components = null;
        private OpRibbonButton uxRibbonCRM;
        private OpRibbonButton uxRibbonOperacjeSeryjne;
        private OpRibbonButton uxRibbonOBD;
        private OpRibbonButton uxRibbonVAT;
        private OpRibbonButton uxRibbonEwidencja;
        private OpRibbonButton uxRibbonZapisyKsiegowe;
        /// <summary>
        /// Submenu holding Save, Organize and one button per stored layout.
        /// </summary>
        private OpRibbonSubItem uxRibbonWidoki;
        private OpRibbonButton uxZapiszRibbonButton;
        private OpRibbonButton uxOrganizujRibbonButton;
       
        /// <summary>
        /// Delegate do reprezentowania zdarzenia informującego rodzica, że dany widok jest wyświetlany
        /// </summary>
        public delegate void AfterShowViewHandler();
    }
}
