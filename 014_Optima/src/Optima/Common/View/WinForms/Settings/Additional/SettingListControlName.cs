/*
 * A collection of SettingListViewName items whose RevertValues passes the call to each item in
 * Collection in turn; an empty collection does nothing.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class SettingListControlName : Optima.Common.View.WinForms.Settings.SettingItems.SettingItemCollectionName<Optima.Common.View.WinForms.Settings.SettingItems.SettingListViewName>
    {
        /// <summary>
        /// What reverting means is left to each item's own RevertValues.
        /// </summary>
        public void RevertValues()
        {
            foreach (Optima.Common.View.WinForms.Settings.SettingItems.SettingListViewName item in Collection)
            {
                item.RevertValues();
            }
        }
    }
}
