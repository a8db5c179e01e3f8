/*
 * Before validation, selects every tab page that contains a control whose value is empty, then
 * returns each affected tab control to the page it showed before. Controls come from each
 * IValidable setting for the given view, and SettingsControlManager decides emptiness.
 * GetAllParentTabPages supplies the chain of enclosing OpTabPage objects, innermost first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Validation
{
    public class DataLoadingHelper
    {
        private ICustomizableView customizableView;

        public DataLoadingHelper(ICustomizableView customizableView)
        {
            this.customizableView = customizableView;
        }
        public void LoadDataForValiationByShowingTabPages(IValidable[] validableSettings)
        {
            var controls = new List<Control>();
            var manager = new SettingsControlManager();
            foreach (var item in validableSettings)
            {
                controls.AddRange(item.ControlsToValidate(customizableView));
            }

            // retTabPages holds distinct pages for controls inside exactly one tab page.
            // retTabPages2 holds whole parent chains for controls nested in several, without
            // deduplication. Controls under no tab page are ignored.
            var retTabPages = new List<OpTabPage>();
            var retTabPages2 = new List<List<OpTabPage>>();
            foreach (var cntrl in controls)
            {
                manager.SetControl(cntrl);
                if (manager.EmptyValue)
                {
                    var tabPages = GetAllParentTabPages(cntrl);
                    if (tabPages.Count == 1 && !retTabPages.Contains(tabPages[0]))
                    {
                        retTabPages.Add(tabPages[0]);
                        continue;
                    }
                    if (tabPages.Count > 1)
                        retTabPages2.Add(tabPages);
                }
            }
            // Filled before any page is switched, so it records each involved tab control's
            // original page, keyed by that page.
            Dictionary<OpTabPage, OpTabControl> curTabPageToEditInDict = new Dictionary<OpTabPage, OpTabControl>();
            foreach (var page in retTabPages)
            {
                curTabPageToEditInDict[page.TabControl.SelectedTabPage as OpTabPage] = page.TabControl;
            }
            foreach (var tabControls4Edit in retTabPages2)
            {
                foreach (var tabControl4Edit in tabControls4Edit)
                {
                    curTabPageToEditInDict[tabControl4Edit.TabControl.SelectedTabPage as OpTabPage] = tabControl4Edit.TabControl;
                }
            }
            foreach (var tabPage in retTabPages)
            {
                tabPage.TabControl.SelectedTabPage = tabPage;
            }
            foreach (var tabPages in retTabPages2)
            {
                // Reverse works in place, turning the innermost-first chain into outermost-first
                // so each parent page is selected before its child. Example: a control on page B
                // of an inner tab control that sits on page Y of an outer one gives [B, Y],
                // reversed to [Y, B].
                tabPages.Reverse();//Pod spodem jest pierwsza z góry-> top "-1", dziadek "-2" itd.
                foreach (var tabPage in tabPages)
                {
                    tabPage.TabControl.SelectedTabPage = tabPage;
                }
            }
            // Puts back the selections recorded before any switching.
            foreach (var curTabToPage in curTabPageToEditInDict)
            {
                curTabToPage.Value.SelectedTabPage = curTabToPage.Key;
            }
        }

        /// <summary>
        /// Walks Parent up to the root. A control with no OpTabPage ancestor gets an empty list.
        /// </summary>
        private List<OpTabPage> GetAllParentTabPages(Control control)
        {
            List<OpTabPage> tabControlList = new List<OpTabPage>();
            var cntrl = control;
            while (cntrl.Parent != null)
            {
                cntrl = cntrl.Parent;
                if (cntrl is OpTabPage)
                {
                    tabControlList.Add(cntrl as OpTabPage);
                }
            }
            return tabControlList;
        }
    }
}
