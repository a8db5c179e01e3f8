/*
 * Builds a drop-down ribbon button whose popup menu offers two entries and forwards each entry's
 * click as a ViewId request to a caller-supplied action. BuildRibbon makes a fresh menu and button
 * on each call, first unhooking the previous button so it no longer references the old menu. Menu
 * items are created once, added lazily the first time the popup opens while Enabled is true, and
 * reused by later menus. ShowLibrary and ShowArchive raise the same requests without the menu.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace DocumentLibraryMenu {
  internal class DocumentLibraryRibbon {
    private OpRibbonButton uxRibbonMainButton;
    private OpPopupMenu uxRibbonMenu;
    private OpRibbonButton uxBibliotekaMenuItem;
    private OpRibbonButton uxArchiwumMenuItem;
    private Action<ViewId> showRequested;

    public DocumentLibraryRibbon() {
    }

    public bool Enabled { get; set; }

    public Action<ViewId> GetViewAction() {
      return showRequested;
    }

    public void SetViewAction(Action<ViewId> value) {
      showRequested = value;
    }

    public OpRibbonButton GetLibraryButton() {
      return uxRibbonMainButton;
    }

    public void BuildRibbon(Guid categoryGuid, int id, OpRibbon ribbon) {
      if (uxRibbonMainButton != null) {
        // Clears the drop-down only if it still points at this class's menu, because that menu is
        // disposed just below.
        if (uxRibbonMainButton.DropDownControl == uxRibbonMenu) {
          uxRibbonMainButton.DropDownControl = null;
        }
        uxRibbonMainButton.DropDownPopup -= uxRibbonMainButton_DropDownPopup;
      }

      // Only the menu is disposed here; the two item buttons survive and are added to the new menu
      // on its first popup.
      if (uxRibbonMenu != null) uxRibbonMenu.Dispose();
      uxRibbonMenu = new OpPopupMenu(ribbon);

      this.uxRibbonMainButton = new OpRibbonButton
      {
        ButtonStyle = BarButtonStyle.DropDown,
        Caption = Optima.Common.DataAccess.Logistyka.Resources.ObiegDokumentowResources.BibliotekaDokumentow,
        CategoryGuid = categoryGuid,
        Description = Optima.Common.DataAccess.Logistyka.Resources.ObiegDokumentowResources.BibliotekaDokumentow,
        DropDownControl = uxRibbonMenu,
        InvokeDefaultMenuItemOnClick = true,
        Enabled = false,
        Glyph = "Bibdok32",
        Hint = Optima.Common.DataAccess.Logistyka.Resources.ObiegDokumentowResources.BibliotekaDokumentow,
        Id = id,
        LargeGlyph = "Bibdok32",
        Name = "uxRibbonMainButton",
        ReadOnly = true,
        RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large
      };

      // The popup handler is attached only at runtime, so the designer never builds menu items.
      if (!DesignModeCheck.DesignMode) { 
        uxRibbonMainButton.DropDownPopup += uxRibbonMainButton_DropDownPopup;
      }
    }

    private void uxRibbonMainButton_DropDownPopup(object sender, EventArgs e) {
      // While Enabled is false no items are built; once the menu has items, later popups show them
      // regardless of Enabled.
      if (!Enabled) return;

      PopulateMenu();
    }

    public void PopulateMenu() {
      if (DesignModeCheck.DesignMode) return;
      if (uxRibbonMenu == null) return;
      // A menu that already has links is left alone, so repeated popups add no duplicates; a menu
      // freshly made by BuildRibbon starts empty and gets filled again.
      if (uxRibbonMenu.ItemLinks.Count > 0) return;
      uxRibbonMenu.BeginUpdate();
      BuildMenuItemForObiegDokumentowModule();
      BuildMenuItemForArchiwumWydrukow();
      uxRibbonMenu.EndUpdate();
    }

    private void BuildMenuItemForArchiwumWydrukow() {
      // Created once and reused across rebuilt menus, so the click handler is attached only once
      // and each click raises a single request.
      if (uxArchiwumMenuItem == null) {
        uxArchiwumMenuItem = new OpRibbonButton() {
          Caption = Optima.Common.View.WinForms.Properties.Resources.CustomerReleatedObdItems_Archiwum_wydrukow,
          Description = Optima.Common.View.WinForms.Properties.Resources.CustomerReleatedObdItems_Archiwum_wydrukow_dla_kontrahenta,
          Name = "uxArchiwumMenuItem"
        };
        uxArchiwumMenuItem.ItemClick += (a, b) => OpenCustomerReleatedDocumentationView();
      }

      uxRibbonMenu.AddItem(uxArchiwumMenuItem);
    }

    private void BuildMenuItemForObiegDokumentowModule() {
      if (uxBibliotekaMenuItem == null) {
        uxBibliotekaMenuItem = new OpRibbonButton() {
          Caption = Optima.Common.DataAccess.Logistyka.Resources.ObiegDokumentowResources.BibliotekaDokumentow,
          Description = Optima.Common.View.WinForms.Properties.Resources.CustomerReleatedObdItems_Dokumenty_obiegu_dokumentow_skojarzone_z_kontrahentem,
          Name = "uxBibliotekaMenuItem"
        };
        uxBibliotekaMenuItem.ItemClick += (a, b) => OpenBibliotekaView();
      }

      uxRibbonMenu.AddItem(uxBibliotekaMenuItem);
      // This entry is the menu's default item, the one the main button's
      // InvokeDefaultMenuItemOnClick setting refers to.
      uxRibbonMenu.DefaultItem = uxBibliotekaMenuItem;
    }

    private void OpenBibliotekaView() {
      RequestOpenView(ViewId.Biblioteka);
    }

    private void OpenCustomerReleatedDocumentationView() {
      RequestOpenView(ViewId.BibliotekaKontrahenta);
    }

    private void RequestOpenView(ViewId viewId) {
      // With no action set, the request is silently dropped.
      if (GetViewAction() == null) return;
      GetViewAction()(viewId);
    }

    public void SetRibbon(OpRibbon ribbon) {
      // Does nothing before BuildRibbon has created a menu.
      if (uxRibbonMenu != null) uxRibbonMenu.Ribbon = ribbon;
    }

    public void Dispose(bool disposing) {
      // With disposing false nothing is released; the main button is not disposed here.
      if (disposing) {
        if(uxRibbonMenu != null) uxRibbonMenu.Dispose();
        if(uxBibliotekaMenuItem != null) uxBibliotekaMenuItem.Dispose();
        if(uxArchiwumMenuItem != null) uxArchiwumMenuItem.Dispose();
      }
    }

    /// <summary>
    /// Calls the request directly, skipping the Enabled check that gates the popup.
    /// </summary>
    public void ShowLibrary() {
      OpenBibliotekaView();
    }

    public void ShowArchive() {
      OpenCustomerReleatedDocumentationView();
    }
  }
}
