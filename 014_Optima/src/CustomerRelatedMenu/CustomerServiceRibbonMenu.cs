/*
 * Builds a drop-down ribbon button whose popup menu is filled the first time it opens, with two
 * items that pass a view identifier to a navigation handler supplied by the caller.
 * BuildMainButton must run before the menu can be used: it releases any earlier button and popup,
 * then creates a fresh, disabled, read-only button bound to a new popup. When the drop-down opens
 * and this class's Enabled flag is true, PopulateMenu adds the service-orders item, which becomes
 * the default, and then the devices item. The two items are created once and reused when the popup
 * is rebuilt. Navigation does nothing while no handler is set.
 */
using DevExpress.XtraBars;
using Optima.Common.View;
using Priteno.Common.View;
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using Priteno.Common.View.WinForms.Properties;
using Resources = Optima.Common.View.WinForms.Properties.Resources;
using System;

using OpPopupMenu = Optima.Common.View.WinForms.Components.OpPopupMenu;
using OpRibbon = Optima.Common.View.WinForms.Controls.OpRibbon;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
using DesignModeCheck = Optima.Common.View.WinForms.DesignModeCheck;
namespace CustomerRelatedMenu
{
    internal class CustomerServiceRibbonMenu
    {
        private OpRibbonButton mainButton;
        private OpPopupMenu popupMenu;
        private OpRibbonButton serviceOrdersMenuItem;
        private OpRibbonButton devicesMenuItem;

        public Action<ViewId> GetNavigationHandler() {
            return navigationHandler;
        }

        public void SetNavigationHandler(Action<ViewId> actionexecute) {
            navigationHandler=actionexecute;
        }

        public bool Enabled { get; set; }

        public OpRibbonButton GetMainRibbonButton() {
            return mainButton;
        }
        public void BuildMainButton(Guid dostawaid, int dostawaidint, OpRibbon ribbcontrol) {
            // On a rebuild, the old button is detached from the popup that is about to be
            // disposed, and its drop-down handler is removed so it can no longer fill the new
            // popup.
            if (mainButton != null) {
                if (mainButton.DropDownControl==popupMenu) {
                    mainButton.DropDownControl = null;
                }
                mainButton.DropDownPopup -= MainButton_DropDownPopup;

            }
            if (popupMenu!=null) popupMenu.Dispose();
            popupMenu = new OpPopupMenu(ribbcontrol);
            mainButton = new OpRibbonButton {
                ButtonStyle = BarButtonStyle.DropDown,
                Caption = Resources.CustomerReleatedZleceniaSrwItems,
                CategoryGuid = dostawaid,
                Description = Resources.CustomerReleatedZleceniaSrwItems,
                DropDownControl = popupMenu,
                InvokeDefaultMenuItemOnClick = true,
                Enabled = false,
                Glyph = "Serwis32",
                Hint = Resources.CustomerReleatedZleceniaSrwItems,
                Id = dostawaidint,
                LargeGlyph = "Serwis32",
                Name = "uxRibbonMainButton",
                ReadOnly = true,
                RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large
            };

            // The handler is attached only at runtime, so in the designer the popup stays empty.
            if (!DesignModeCheck.DesignMode) {
                mainButton.DropDownPopup += MainButton_DropDownPopup;
            }
        }

        private void MainButton_DropDownPopup(object sender, EventArgs e) {
            // This is the class's own flag, separate from the button's Enabled value, which starts
            // as false and is not changed here.
            if (!Enabled) return;
            PopulateMenu();
        }


        public void PopulateMenu() {
            if (DesignModeCheck.DesignMode) return;
            if (popupMenu== null) return;
            // A popup that already has links is left as it is, so repeated openings do not add
            // duplicate items. A popup newly created by BuildMainButton starts empty and is filled
            // again.
            if (popupMenu.ItemLinks.Count > 0) return;
            popupMenu.BeginUpdate();
            // The service-orders item is added first, so it is listed above the devices item.
            AddServiceOrdersMenuItem();
            AddDevicesMenuItem();
            popupMenu.EndUpdate();
        }

        private void AddDevicesMenuItem() {
            //urzadzenia lista
            if (devicesMenuItem == null) {
                devicesMenuItem = new OpRibbonButton {
                    Caption = Resources.CustomerReleatedUrzadzeniaItems,
                    Description = Resources.CustomerReleatedUrzadzeniaItems_Description,
                    Name = "uxUrzadzeniaMenuItem",
                };
                
                devicesMenuItem.ItemClick += DevicesMenuItem_Click;
            }
            popupMenu.AddItem(devicesMenuItem);
        }

        private void DevicesMenuItem_Click(object sender, ItemClickEventArgs e) {
            NavigateToDevices();
        }



        private void AddServiceOrdersMenuItem() {
            //zlecenia lista
            if (serviceOrdersMenuItem == null) {
                serviceOrdersMenuItem = new OpRibbonButton {
                    Caption = Resources.CustomerReleatedZleceniaSrwItems,
                    Description = Resources.CustomerReleatedZleceniaSrwItems_Description,
                    Name = "uxZleceniaSrwMenuItem"
                };
                
                serviceOrdersMenuItem.ItemClick += ServiceOrdersMenuItem_Click;
            }
            popupMenu.AddItem(serviceOrdersMenuItem);
            // The service-orders item is marked as the popup's default item.
            popupMenu.DefaultItem = serviceOrdersMenuItem;
        }

        private void ServiceOrdersMenuItem_Click(object sender, ItemClickEventArgs e) {
            NavigateToServiceOrders();
        }

        private void NavigateToServiceOrders() {
            Navigate(ViewId.CustomerServiceLst);
        }

        private void NavigateToDevices() {
            Navigate(ViewId.CustomerDevicesLst);
        }

        /// <summary>
        /// When no handler has been set, the call returns silently and no view opens.
        /// </summary>
        private void Navigate(ViewId actions) {
            if (GetNavigationHandler()==null) return;
            GetNavigationHandler().Invoke(actions);
        }

        /// <summary>
        /// These open the views directly, without going through the popup, and do not check the
        /// Enabled flag.
        /// </summary>
        public void OpenServices() {
            NavigateToServiceOrders();
        }
        public void OpenDevices() {
            NavigateToDevices();
        }

        public void SetRibbon(OpRibbon ribbon) {
            // This affects only the current popup. A popup created later by BuildMainButton uses
            // the ribbon passed to that call.
            if (popupMenu!=null) popupMenu.Ribbon = ribbon;
        }


        /// <summary>
        /// Disposes the popup and both menu items, but only when disposing is true.
        /// </summary>
        public void Dispose(bool disposing) {
            if (disposing) {
                if (popupMenu != null) popupMenu.Dispose();
                if (serviceOrdersMenuItem != null) serviceOrdersMenuItem.Dispose();
                
                if (devicesMenuItem != null) devicesMenuItem.Dispose();

            }
        }

        /// <summary>
        /// Null until SetNavigationHandler is called; read through GetNavigationHandler by
        /// Navigate.
        /// </summary>
        private Action<ViewId> navigationHandler;
    }
}
