/*
 * Makes the ribbon the menu manager of DevExpress editors, editor containers and filter controls,
 * and holds drop-down buttons back until the ribbon is merged into a parent. SetRibbonView has to
 * run before Init, because Init reads the stored ribbon, which stays null without a ribbon view.
 * Buttons collected by Init get the merged ribbon on the first MergedParentChanged only, since the
 * handler then unsubscribes itself.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class MenuManagerInitializer
    {
        /// <summary>
        /// Buttons waiting for the merged ribbon. The constructor creates this list, so Init can
        /// add to it without a null check.
        /// </summary>
        private System.Collections.Generic.IList<DevExpress.XtraEditors.DropDownButton> dropDownButtons;
        private OpRibbon ribbon;

        public void SetRibbonView(IRibbonView ribbonView)
        {
            if (ribbonView != null)
            {
                ribbon = ribbonView.Ribbon;
                // The first merge into a parent ribbon triggers handing the merged ribbon to the
                // collected drop-down buttons.
                ribbon.MergedParentChanged += new System.EventHandler<System.EventArgs>(OnRibbonMergedParentChanged);
            }
        }

        private void OnRibbonMergedParentChanged(object sender, System.EventArgs e)
        {
            // Unsubscribes before the loop, so later merges leave the buttons' menu manager as it
            // was set here.
            ribbon.MergedParentChanged -= new System.EventHandler<System.EventArgs>(OnRibbonMergedParentChanged);
            foreach (DevExpress.XtraEditors.DropDownButton button in dropDownButtons)
            {
                // Uses the merged parent ribbon, not the ribbon stored by SetRibbonView.
                button.MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)ribbon.MergedRibbon;
            }
        }

        public void Init(System.Windows.Forms.Control control)
        {
            // Each type test runs on its own, so a control that matches more than one type
            // receives every matching assignment.
            DevExpress.XtraEditors.BaseEdit baseEdit = control as DevExpress.XtraEditors.BaseEdit;
            DevExpress.XtraEditors.Container.EditorContainer editorContainer = control as DevExpress.XtraEditors.Container.EditorContainer;
            DevExpress.XtraEditors.FilterControl filterControl = control as DevExpress.XtraEditors.FilterControl;
            DevExpress.XtraEditors.DropDownButton dropDownButton = control as DevExpress.XtraEditors.DropDownButton;
            if (baseEdit != null)
            {
                baseEdit.MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)ribbon;
            }
            if (editorContainer != null)
            {
                editorContainer.MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)ribbon;
            }
            if (filterControl != null)
            {
                filterControl.MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)ribbon;
            }
            if (dropDownButton != null)
            {
                dropDownButtons.Add(dropDownButton);
            }
        }

        public MenuManagerInitializer()
        {
            dropDownButtons = new System.Collections.Generic.List<DevExpress.XtraEditors.DropDownButton>();
        }
    }
}
