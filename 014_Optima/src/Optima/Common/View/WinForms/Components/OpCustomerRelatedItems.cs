/*
 * Adds a group of customer-related buttons to a ribbon page of the host form and opens the
 * matching views for the customer that form currently shows. AddButtonsToRibbonPage builds the
 * group and the requested buttons, and the designer properties can also supply buttons; the CRM
 * button's drop-down menu is filled in Initialize and again each time it pops up. Clicks lead to
 * ShowView, which reads CustomerId from the OpForm taken from ContainerControl, creates the view
 * through that form's ViewManager, passes the customer on for filtering and shows the view
 * modally. The Enabled flag is checked by ShowView and the tooltip logic, and it is pushed to the
 * group's items and to both sub-menus.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraBars;
using Optima.Common.View.Logistyka;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.Presenters;
using DevExpress.XtraBars.Ribbon;
using System.ComponentModel.Design;
using Optima.Common.Helpers;
using DocumentLibraryMenu;
using CustomerRelatedMenu;

using OpRibbonButtonLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonLink;
namespace Optima.Common.View.WinForms.Components
{
    [ToolboxItem(true)]
    public class OpCustomerRelatedItems : OpComponentView, ICustomerRelatedItemsView, IContextualView, IView, IDisposable, IProceduralView, IInitialableView
    {
        /// <summary>
        /// Created by AddButtonsToRibbonPage; while it is null, each Add method and the two
        /// sub-menu Create methods return without adding anything, and OpenItemsLinksEnableSetter
        /// does nothing.
        /// </summary>
        private OpRibbonPageGroup ribbonPageGroup;
        private OpRibbonButton crmEventsItem;
        private OpRibbonButton eMailsItem;
        private OpRibbonButton crmItemsButton;
        private OpRibbonButton haMagHistoryButton;
        private OpRibbonButton kntRabatyButton;
        /// <summary>
        /// The two sub-menus are created only by AddButtonsToRibbonPage; null means not created,
        /// which ObdButtonIsHidden and ZleceniaSrwButtonIsHidden rely on.
        /// </summary>
        private DocumentLibraryRibbon obdItem;
        private CustomerServiceRibbonMenu zleceniaSrw;
        private bool enabled;
        private ICustomerRelatedItemsPresenter crmItemsPresenter;
        /// <summary>
        /// One popup menu shared as the CRM button's drop-down; it also stores the ribbon that the
        /// Ribbon property reads and writes.
        /// </summary>
        private readonly OpPopupMenu dropDownMenu;
        private readonly PopupMenuToolTipHandler toolTipHandler;
        /// <summary>
        /// Set by the ContainerControl setter when the container implements IContextualView;
        /// ContextId reads it.
        /// </summary>
        private IContextualView contextView;
        /// <summary>
        /// Set only by the ContainerControl setter; while it is null, ShowView shows nothing and
        /// CustomerId returns TypAndId(0, 0).
        /// </summary>
        private OpForm form;

        #region Contructor

        /// <summary>
        /// Passes this component to the initializer typed as ICustomerRelatedItemsView.
        /// </summary>
        public void Init(IInitializer initializer)
        {
            initializer.Init((ICustomerRelatedItemsView)this);
        }

        /// <summary>
        /// After base initialization, rebuilds the CRM menu entries and fills each sub-menu that
        /// exists. The sub-menus exist only if AddButtonsToRibbonPage ran before this call.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            CreateDropDownButtons();

            if (obdItem != null) obdItem.PopulateMenu();
            if (zleceniaSrw != null) zleceniaSrw.PopulateMenu();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpCustomerRelatedItems()
        {
            // Starts enabled. The menu and its tooltip handler are created once here and released
            // in Dispose.
            enabled = true;

            dropDownMenu = new OpPopupMenu();
            toolTipHandler = new PopupMenuToolTipHandler(dropDownMenu);
            toolTipHandler.GetActiveObjectInfo += bussinesPartnerActiveObjectController_GetActiveObjectInfo;
        }

        /// <summary>
        /// Dołączenie warstwy kontrolera
        /// </summary>
        public void AtatchPresenter(ICustomerRelatedItemsPresenter customerRelatedItemsPresenter)
        {
            // Until a presenter is attached, the drop-down is not rebuilt on popup and no tooltip
            // is supplied.
            crmItemsPresenter = customerRelatedItemsPresenter;
        }

        #endregion Contructor
        #region Properties


        /// <summary>
        /// Przycisk na wstążzce odpowiedzialny za pokazanie listy (menu) aktualności powiązanych z CRM
        /// </summary>
        [Category("Behavior"), Description("Przycisk na wstążce udostępniający listy z CRM")]
        [DefaultValue(null)]
        public OpRibbonButton CRMItemsButton
        {
            get { return crmItemsButton; }
            set
            {
                // Detaches the previous button. Its drop-down is cleared only if it still points
                // at this component's menu, so a menu assigned to it elsewhere is left in place.
                // Its popup handler is removed so it no longer rebuilds this menu.
                if (crmItemsButton != null)
                {
                    if (crmItemsButton.DropDownControl == dropDownMenu)
                    {
                        crmItemsButton.DropDownControl = null;
                    }
                    crmItemsButton.DropDownPopup -= crmItemsButton_DropDownPopup;
                }

                crmItemsButton = value;

                // The new button gets the shared menu with InvokeDefaultMenuItemOnClick switched
                // on; the menu's default item is set by CreateCrmEventsItem.
                if (crmItemsButton != null)
                {
                    crmItemsButton.DropDownControl = dropDownMenu;
                    crmItemsButton.InvokeDefaultMenuItemOnClick = true;
                    CRMItemsButton.DropDownPopup += crmItemsButton_DropDownPopup;
                }
            }
        }


        /// <summary>
        /// Przycisk odpowiedzialny za otwarcie datalogu z HistoriąKontrahenta
        /// </summary>
        [Category("Behavior"), Description("Przycisk na wstążce udostępniający historię kontrahenta")]
        [DefaultValue(null)]
        public OpRibbonButton HaMagHistoryButton
        {
            get
            {
                return haMagHistoryButton;
            }
            set
            {
                // Unlike the CRM setter, this clears the old button's drop-down whether or not it
                // was set by this component.
                if (haMagHistoryButton != null)
                {
                    haMagHistoryButton.DropDownControl = null;
                    haMagHistoryButton.ItemClick -= HaMagHistoryButton_ItemClick;
                }

                haMagHistoryButton = value;

                // The click handler is attached only at run time, so in the designer the button
                // opens nothing.
                if (haMagHistoryButton != null && !DesignModeCheck.DesignMode)
                {
                    haMagHistoryButton.ItemClick += HaMagHistoryButton_ItemClick;
                }
            }
        }

        /// <summary>
        /// Przycisk odpowiedzialny za otwarcie datalogu z Rabatami.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(null)]
        [Description("Przycisk na wstążce udostępniający rabaty kontrahenta")]
        public OpRibbonButton KntRabatyButton
        {
            get
            {
                return kntRabatyButton;
            }
            set
            {
                if (kntRabatyButton != null)
                {
                    kntRabatyButton.DropDownControl = null;
                    kntRabatyButton.ItemClick -= KntRabatyButton_ItemClick;
                }

                kntRabatyButton = value;

                // Same run-time-only wiring as the history button.
                if (kntRabatyButton != null && !DesignModeCheck.DesignMode)
                {
                    kntRabatyButton.ItemClick += KntRabatyButton_ItemClick;
                }
            }
        }

        #endregion Properties
        #region Events's Methods for Buttons

        private void crmItemsButton_DropDownPopup(object sender, EventArgs e)
        {
            // Rebuilds the menu on each popup, but only when a presenter is attached and the
            // component is enabled; otherwise the entries from the last build are shown.
            // BeginUpdate and EndUpdate wrap the clear and the re-add as one update.
            if (crmItemsPresenter != null && Enabled)
            {
                dropDownMenu.BeginUpdate();
                CreateDropDownButtons();
                dropDownMenu.EndUpdate();
            }
        }

        /// <summary>
        /// Clears all links and re-adds the two entries. The entries are created once and reused,
        /// so repeated calls add no duplicate items or handlers. In design mode nothing is cleared
        /// or added.
        /// </summary>
        private void CreateDropDownButtons()
        {
            if (!DesignModeCheck.DesignMode)
            {
                dropDownMenu.ItemLinks.Clear();
                CreateCrmEventsItem();
                CreateEMailsItem();
            }
        }

        /// <summary>
        /// Replaces any current CRM button with a newly built one, detaching the old one the same
        /// way as the CRM property setter does. The field is assigned directly, so the popup
        /// handler is attached separately below.
        /// </summary>
        private void CreateCRMItemsButton()
        {
            if (crmItemsButton != null)
            {
                if (crmItemsButton.DropDownControl == dropDownMenu)
                {
                    crmItemsButton.DropDownControl = null;
                }
                crmItemsButton.DropDownPopup -= crmItemsButton_DropDownPopup;
            }

            crmItemsButton = new OpRibbonButton
            {
                ButtonStyle = BarButtonStyle.DropDown,
                Caption = Properties.Resources.OpCustomerRelatedItems_Kontakty_CRM,
                CategoryGuid = new Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11"),
                DropDownControl = dropDownMenu,
                DropDownShortcut = new BarShortcut((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Alt)
            | System.Windows.Forms.Keys.F12))),
                Glyph = "Adresy16",
                Hint = Properties.Resources.Kontakty,
                Id = 1000010,
                InvokeDefaultMenuItemOnClick = true,
                ItemShortcut = new BarShortcut((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift)
            | System.Windows.Forms.Keys.F12))),
                LargeGlyph = "Adresy32",
                Name = "uxCrmItemsButtonItem",
                RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large,
            };

            if (!DesignModeCheck.DesignMode)
            {
                CRMItemsButton.DropDownPopup += crmItemsButton_DropDownPopup;
            }
        }

        /// <summary>
        /// Same replace-and-rewire steps as CreateCRMItemsButton, for a plain click button with the
        /// Shift+F5 shortcut.
        /// </summary>
        private void CreateHaMagHistoryButton()
        {
            if (haMagHistoryButton != null)
            {
                haMagHistoryButton.DropDownControl = null;
                haMagHistoryButton.ItemClick -= HaMagHistoryButton_ItemClick;
            }

            haMagHistoryButton = new OpRibbonButton
            {
                Caption = Properties.Resources.Historia_kontrahenta,
                CategoryGuid = new Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11"),
                Glyph = "Knthis16",
                Hint = Properties.Resources.Historia_kontrahenta,
                Id = 1000011,
                ItemShortcut = new BarShortcut((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5)))),
                LargeGlyph = "Knthis32",
                Name = "haMagHistoryButton",
                RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large,
            };

            if (!DesignModeCheck.DesignMode)
            {
                HaMagHistoryButton.ItemClick += HaMagHistoryButton_ItemClick;
            }
        }

        /// <summary>
        /// Builds the document library sub-menu on the current Ribbon and adds its main button to
        /// the group. Delegate addition appends ShowView to the sub-menu's existing view action; if
        /// it has none, ShowView alone becomes the action.
        /// </summary>
        private void CreateObdButton()
        {
            if (ribbonPageGroup == null) return;

            obdItem = new DocumentLibraryRibbon();
            obdItem.BuildRibbon(new Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11"), 1000012, Ribbon);
            obdItem.SetViewAction(obdItem.GetViewAction() + new Action<ViewId>(ShowView));

            AddButtonToRibbonPage(obdItem.GetLibraryButton());
        }

        /// <summary>
        /// Same steps as CreateObdButton for the service-orders sub-menu: it builds on the current
        /// Ribbon, appends ShowView to its navigation handler and adds its main button.
        /// </summary>
        private void CreateZleceniaSrwButton()
        {
            if (ribbonPageGroup == null) return;

            zleceniaSrw = new CustomerServiceRibbonMenu();

            zleceniaSrw.BuildMainButton(new Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11"), 1000014, Ribbon);

            zleceniaSrw.SetNavigationHandler(zleceniaSrw.GetNavigationHandler() + new Action<ViewId>(ShowView));

            AddButtonToRibbonPage(zleceniaSrw.GetMainRibbonButton());
        }

        /// <summary>
        /// Same replace-and-rewire steps as the history button, with no shortcut or hint.
        /// </summary>
        private void CreateKntRabatyButton()
        {
            if (kntRabatyButton != null)
            {
                kntRabatyButton.DropDownControl = null;
                kntRabatyButton.ItemClick -= KntRabatyButton_ItemClick;
            }

            kntRabatyButton = new OpRibbonButton
            {
                Caption = Properties.Resources.Rabaty,
                CategoryGuid = new Guid("e6fce48a-405d-44e7-a0b4-d3a585713e11"),
                Glyph = "Rabaty32",
                Id = 1000013,
                LargeGlyph = "Rabaty32",
                Name = "kntRabatyButton",
                RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large,
            };

            if (!DesignModeCheck.DesignMode)
            {
                KntRabatyButton.ItemClick += KntRabatyButton_ItemClick;
            }
        }

        /// <summary>
        /// The entry and its click handler are created only on the first call. Later calls re-add
        /// the same instance after CreateDropDownButtons cleared the menu, and each call makes it
        /// the menu's default item again.
        /// </summary>
        private void CreateCrmEventsItem()
        {
            if (crmEventsItem == null)
            {
                crmEventsItem = new OpRibbonButton();
                crmEventsItem.Caption = Priteno.Common.View.WinForms.ViewResources.OpCustomerRelatedItemsResources.OpCrmItems_CrmEventsBarItem_Caption;
                crmEventsItem.Description = Priteno.Common.View.WinForms.ViewResources.OpCustomerRelatedItemsResources.OpCrmItems_CrmEventsBarItem_Description;
                crmEventsItem.Name = "uxCrmEventsItem";

                crmEventsItem.ItemClick += CrmEventsItem_ItemClick;
            }

            dropDownMenu.AddItem(crmEventsItem);
            dropDownMenu.DefaultItem = crmEventsItem;
        }

        private void CrmEventsItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowView(ViewId.OpCrmList);
        }

        /// <summary>
        /// Created once like the CRM events entry, but it is added without becoming the default
        /// item.
        /// </summary>
        private void CreateEMailsItem()
        {
            if (eMailsItem == null)
            {
                eMailsItem = new OpRibbonButton();
                eMailsItem.Caption = Priteno.Common.View.WinForms.ViewResources.OpCustomerRelatedItemsResources.OpCrmItems_eMail_Caption;
                eMailsItem.Description = Priteno.Common.View.WinForms.ViewResources.OpCustomerRelatedItemsResources.OpCrmItems_eMail_Description;
                eMailsItem.Name = "uxEMailsItem";

                eMailsItem.ItemClick += eMailsItem_ItemClick;
            }

            dropDownMenu.AddItem(eMailsItem);
        }

        private void eMailsItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowView(ViewId.TelecomEsiaEmails);
        }

        private void HaMagHistoryButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowView(ViewId.KnthisList);
        }

        /// <summary>
        /// Opens the discounts view only for a non-empty customer whose Typ is 1. For example, a
        /// non-empty customer with Typ 2 returns here and nothing opens.
        /// </summary>
        private void KntRabatyButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            TypAndId customerId = CustomerId;

            if (customerId.IsEmpty)
                return;

            if (customerId.Typ != 1)
                return;

            ShowView(ViewId.KntRabaty);
        }

        #endregion Events's Methods for Buttons

        #region Methods

        /// <summary>
        /// Returns without showing anything when the component is disabled, when no OpForm host was
        /// found, or when the form reports an empty customer. The view comes from the form's
        /// ViewManager, and if it implements IPodmiotForFiltering it receives the customer. For the
        /// discounts view, the date filter is copied from the host form, so both the view and the
        /// form are expected to implement IDateForFiltering. The view is then cast to OpForm and
        /// shown modally over the host form.
        /// </summary>
        private void ShowView(ViewId viewId)
        {
            if (!Enabled)
                return;

            if (form == null)
                return;

            TypAndId customerId = CustomerId;

            if (customerId.IsEmpty)
                return;

            IView view = form.ViewManager.CreateView(viewId);

            IPodmiotForFiltering viewForFilters = view as IPodmiotForFiltering;

            if (viewForFilters != null)
                viewForFilters.PodmiotTypAndIdForFiltering = customerId;

            if (viewId == ViewId.KntRabaty)
            {
                var dateAndPeriodFilterView = view as IDateForFiltering;
                dateAndPeriodFilterView.DateForFiltering = ((IDateForFiltering)form).DateForFiltering;
            }

            form.ViewManager.ShowModal(form, (OpForm)view);
        }

        #endregion

        #region Implementation of ICustomerRelatedItemsView

        /// <summary>
        /// Identyfikator widoku z którego został załadowany komponent.
        /// </summary>
        [Browsable(false)]
        public int ContextId
        {
            // Falls back to 1 when the container does not implement IContextualView.
            get { return contextView == null ? 1 : contextView.ContextId; }
        }

        /// <summary>
        /// Włączenie komponentu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Stores the flag and forwards it to both sub-menus. OpenItemsLinksEnableSetter
                // takes the inverse, so true enables every item linked in the group and false
                // disables them.
                enabled = value;

                if (obdItem != null) obdItem.Enabled = value;
                if (zleceniaSrw != null) zleceniaSrw.Enabled = value;

                OpenItemsLinksEnableSetter(!enabled);
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Ustawienie kontrolki związanej z komponentem.
        /// </summary>
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                // Resolves the container control from the new site, which runs the
                // ContainerControl setter below.
                base.Site = value;
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        public override ContainerControl ContainerControl
        {
            get { return base.ContainerControl; }
            set
            {
                // Each interface check is independent, so one container can supply the context, be
                // registered with, and become the form that ShowView uses. A field is only
                // replaced when the new value matches its type, so assigning a container that is
                // not an OpForm leaves the previous form in place.
                base.ContainerControl = value;

                if (value is IContextualView)
                {
                    contextView = value as IContextualView;
                }
                if (value is ICanSupportInitializeView)
                {
                    (value as ICanSupportInitializeView).Register(this);
                }
                if (value is OpForm)
                {
                    form = value as OpForm;
                }
            }
        }

        /// <summary>
        /// Formatka rodzica.
        /// </summary>
        protected OpForm Form
        {
            get
            {
                // Unlike the form field, looks up the container's top-level form on each read;
                // returns null when there is no container or that form is not an OpForm.
                return ContainerControl == null ? null : ContainerControl.FindForm() as OpForm;
            }
        }

        /// <summary>
        /// Podmiot.
        /// </summary>
        [Browsable(false)]
        public TypAndId CustomerId
        {
            get
            {
                // Returns TypAndId(0, 0) when there is no host form or it does not implement
                // ICustomerId.
                if (form == null)
                    return new TypAndId(0, 0);

                ICustomerId formAsCustomerId = form as ICustomerId;

                if (formAsCustomerId == null)
                    return new TypAndId(0, 0);

                return formAsCustomerId.CustomerId;
            }
        }

        /// <summary>
        /// Wstążka na której będą umieszczone elementy komponentu.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public OpRibbon Ribbon
        {
            // The ribbon is stored only on the shared menu; the getter returns null when that
            // ribbon is not an OpRibbon.
            get { return dropDownMenu == null ? null : dropDownMenu.Ribbon as OpRibbon; }
            set
            {
                dropDownMenu.Ribbon = value;

                // Only sub-menus that already exist are updated here; sub-menus built later take
                // the Ribbon current at build time.
                if (obdItem != null) obdItem.SetRibbon(value);

                if (zleceniaSrw != null) zleceniaSrw.SetRibbon(value);
            }
        }

        #endregion Protected Properties

        #region Events's Methods

        private void bussinesPartnerActiveObjectController_GetActiveObjectInfo(object sender,
                                                                               DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            OpRibbonButtonLink buttonLink = e.SelectedObject as OpRibbonButtonLink;

            // Supplies the ribbon's own tooltip info when the check passes; otherwise e.Info is
            // left as it was.
            if (ShouldShowToolTip(e.SelectedControl, buttonLink))
            {
                e.Info = ((DevExpress.Utils.IToolTipControlClient)Ribbon.RootRibbon).GetObjectInfo(e.ControlMousePosition);
            }
        }

        private bool ShouldShowToolTip(Control selectedControl, OpRibbonButtonLink buttonLink)
        {
            // The checks run left to right, so Ribbon is known to be non-null before MergedParent
            // is read. Only the CRM and history buttons qualify, and only over this ribbon or the
            // ribbon it is merged into.
            return Enabled &&
                   crmItemsPresenter != null &&
                   Ribbon != null &&
                   buttonLink != null &&
                       ((buttonLink.Item == CRMItemsButton ||
                        buttonLink.Item == HaMagHistoryButton) && (selectedControl == Ribbon || selectedControl == Ribbon.MergedParent));
        }

        #endregion Events's Methods

        #region Destructor

        /// <summary>
        /// Destruktor
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks and disposes the tooltip handler before the menu it watches. Setting
                // Ribbon to null also clears the ribbon on both sub-menus before they are
                // disposed.
                toolTipHandler.GetActiveObjectInfo -= new EventHandler<DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs>(bussinesPartnerActiveObjectController_GetActiveObjectInfo);
                toolTipHandler.Dispose();

                Ribbon = null;
                dropDownMenu.Dispose();
                if (crmEventsItem != null)
                {
                    crmEventsItem.Dispose();
                }
                if (eMailsItem != null)
                {
                    eMailsItem.Dispose();
                }

                if (obdItem != null) obdItem.Dispose(disposing);
                if (zleceniaSrw != null) zleceniaSrw.Dispose(disposing);
            }
            base.Dispose(disposing);
        }

        #endregion Destructor

        #region Methods

        private void OpenItemsLinksEnableSetter(bool disabled)
        {
            // Applies only to items linked at the time of the call; items added to the group later
            // keep their own Enabled state.
            if (ribbonPageGroup != null)
            {
                ribbonPageGroup.ItemLinks.ForEach<BarItemLink>(l => l.Item.Enabled = !disabled);
            }
        }

        private void AddCrmItemsButton()
        {
            // Does nothing until AddButtonsToRibbonPage has created the group; otherwise builds a
            // new CRM button and adds it.
            if (ribbonPageGroup != null)
            {
                CreateCRMItemsButton();
                AddButtonToRibbonPage(crmItemsButton);
            }
        }

        /// <summary>
        /// Registers the item in the ribbon's item collection, links it into the group and makes
        /// the group visible. Both Ribbon and the group must already be set.
        /// </summary>
        private void AddButtonToRibbonPage(BarItem buttonItem)
        {
            Ribbon.Items.Add(buttonItem);
            ribbonPageGroup.ItemLinks.Add(buttonItem);
            ribbonPageGroup.Visible = true;
        }

        internal void AddHaMagHistoryButton()
        {
            // Like AddCrmItemsButton, this and AddKntRabatyButton do nothing without the group and
            // otherwise replace the current button.
            if (ribbonPageGroup != null)
            {
                CreateHaMagHistoryButton();
                AddButtonToRibbonPage(haMagHistoryButton);
            }
        }

        internal void AddKntRabatyButton()
        {
            if (ribbonPageGroup != null)
            {
                CreateKntRabatyButton();
                AddButtonToRibbonPage(kntRabatyButton);
            }
        }

        #endregion Methods

        #region ISimpleCrmItems Members

        public void AddButtonsToRibbonPage(OpRibbonPage ribbonPage, bool showCrm, bool showHaMag, bool showObd = false, bool showKntRabaty = false, bool showZleceniaSrw = false)
        {
            // A new group is created on each call and added to the page, and it replaces the
            // reference to any earlier group. Visible starts from the flags, and
            // AddButtonToRibbonPage then sets it to true for every button added.
            ribbonPageGroup = new OpRibbonPageGroup
            {
                Name = "CustomerRelatedItemsRibbonPageGroup",
                Text = ViewResources.CommonViewResources.OpCustomerRelatedItems_RibbonPageGroupText,
                Visible = showCrm | showHaMag | showObd | showKntRabaty,
            };

            if (showCrm) AddCrmItemsButton();
            if (showHaMag) AddHaMagHistoryButton();

            // Buttons are added in a fixed order: CRM, history, document library, service orders,
            // discounts.
            if (showObd) CreateObdButton();
            if (showZleceniaSrw) CreateZleceniaSrwButton();

            if (showKntRabaty) AddKntRabatyButton();

            // The CRM-only caption is chosen when showCrm is set and history, document library and
            // discounts are not; showZleceniaSrw does not affect the choice.
            if (showCrm && !showHaMag && !showObd && !showKntRabaty)
            {
                ribbonPageGroup.Text = ViewResources.CommonViewResources.OpRibbonForm_AddCustomerRelatedItemsRibbonButtons_OnlyCRM_Caption;

            }

            ribbonPage.Groups.Add(ribbonPageGroup);
        }

        public void SetDisableOnNoDataSelected(OpBarItemDisabler barItemDisabler)
        {
            // A null disabler is ignored, and buttons that do not exist are skipped. Buttons built
            // by AddButtonsToRibbonPage are registered only if that method ran first.
            if (barItemDisabler == null) return;

            HelperSetDisableOnNoDataSelected(barItemDisabler, haMagHistoryButton);
            HelperSetDisableOnNoDataSelected(barItemDisabler, crmItemsButton);
            HelperSetDisableOnNoDataSelected(barItemDisabler, kntRabatyButton);

            if (obdItem != null) HelperSetDisableOnNoDataSelected(barItemDisabler, obdItem.GetLibraryButton());
            if (zleceniaSrw != null) HelperSetDisableOnNoDataSelected(barItemDisabler, zleceniaSrw.GetMainRibbonButton());
        }

        private void HelperSetDisableOnNoDataSelected(OpBarItemDisabler barItemDisabler, OpRibbonButton button)
        {
            if (button != null) barItemDisabler.SetDisableOnNoDataSelected(button, true);
        }

        public bool HaMagHistoryButtonIsHidden
        {
            // A button counts as hidden when it is absent or its Visibility is Never; the two
            // sub-menus count as hidden only when they were never created.
            get { return HaMagHistoryButton == null || HaMagHistoryButton.Visibility == BarItemVisibility.Never; }
        }

        public bool CrmButtonIsHidden
        {
            get { return CRMItemsButton == null || CRMItemsButton.Visibility == BarItemVisibility.Never; }
        }

        public bool ObdButtonIsHidden
        {
            get { return obdItem == null; }
        }

        public bool ZleceniaSrwButtonIsHidden
        {
            get { return zleceniaSrw == null; }
        }

        public bool KntRabatyButtonIsHidden
        {
            get { return kntRabatyButton == null || kntRabatyButton.Visibility == BarItemVisibility.Never; }
        }

        public void ShowHistoriaKontrahentaView()
        {
            // PerformClick goes through ItemClick, so ShowView's checks apply; it opens nothing if
            // the handler was not wired, as in design mode.
            if (HaMagHistoryButton != null) HaMagHistoryButton.PerformClick();
        }

        public void ShowKntRabatyView()
        {
            // Also goes through ItemClick, so the Typ 1 check in KntRabatyButton_ItemClick applies
            // as well.
            if (kntRabatyButton != null) kntRabatyButton.PerformClick();
        }

        public void ShowBibliotekaDokumentowView()
        {
            // These four methods forward directly to the sub-menus and do nothing when the
            // matching sub-menu was never created.
            if (obdItem != null) obdItem.ShowLibrary();
        }

        public void ShowArchiwumWydrukowView()
        {
            if (obdItem != null) obdItem.ShowArchive();
        }

        public void ShowZleceniaSrwView()
        {
            if (zleceniaSrw != null) zleceniaSrw.OpenServices();
        }

        public void ShowUrzadzeniaView()
        {
            if (zleceniaSrw != null) zleceniaSrw.OpenDevices();
        }

        public void HideIfEmpty()
        {
            // The group is hidden only when all five are hidden, and is shown otherwise.
            bool allHidden = CrmButtonIsHidden && HaMagHistoryButtonIsHidden && ObdButtonIsHidden && KntRabatyButtonIsHidden && ZleceniaSrwButtonIsHidden;
            if (ribbonPageGroup != null) ribbonPageGroup.Visible = !allHidden;
        }

        #endregion

    }
}
