/*
 * Forces ribbon items named in two settings lists to stay disabled or hidden, and undoes that when
 * a name is dropped from a later list. Each Apply call compares the new list with the list kept
 * from the previous call: names no longer listed are restored, newly listed names are disabled or
 * hidden, and names in both are left alone. A name is looked up first as a bar item and otherwise
 * as a page or page group, whose linked items, and the links of any container items, are handled
 * one by one. Original Enabled, Visible and Visibility values are saved in dictionaries before
 * being changed, and event handlers keep forcing tracked items back to disabled or hidden while
 * recording any outside change as the value to restore. Manager updates are batched with
 * BeginUpdate and closed with EndUpdate in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;

using IEnabledSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport;
using IVisibleSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IVisibleSupport;
using OpRibbon = Optima.Common.View.WinForms.Controls.OpRibbon;
namespace Priteno.Common.View.WinForms.Settings.Common
{
    public class RibbonItemAdditionalSettingsHelper
    {
        #region properties
        /// <summary>
        /// Ribbon whose Manager.Items, pages and page categories are searched by name; its
        /// RootRibbon is reached through it for batching and merged pages.
        /// </summary>
        private readonly OpRibbon ribbon;

        /// <summary>
        /// Only read for IsDisposed in the event handlers, which ignore events once it is disposed.
        /// </summary>
        private readonly Control form;

        /// <summary>
        /// Set when BeginUpdate was called on this ribbon's manager during the current Apply call,
        /// so the finally block calls EndUpdate exactly once.
        /// </summary>
        private bool ribbonBeginUpdated;

        /// <summary>
        /// Same as ribbonBeginUpdated, but for the root ribbon's manager.
        /// </summary>
        private bool rootRibbonBeginUpdated;

        /// <summary>
        /// True while the helper itself changes Enabled, so both enabled handlers return early on
        /// those changes.
        /// </summary>
        private bool isEnabledItemsUpdating;

        /// <summary>
        /// Number of tracked bar items that do not implement IEnabledSupport;
        /// BarItems_CollectionChanged is subscribed only while this is above zero.
        /// </summary>
        private int isEnabledItemsCollectionChangedCounter;

        /// <summary>
        /// Names applied by the last ApplyRibbonItemAvailabilitySettings call, used as the baseline
        /// for the next diff.
        /// </summary>
        private readonly List<string> readOnlyItemsSettings;

        /// <summary>
        /// Saved Enabled value per disabled bar item name; a key being present means the item is
        /// currently held disabled by this helper.
        /// </summary>
        private readonly Dictionary<string, bool> readOnlyBarItemsEnabledValues;

        /// <summary>
        /// Holds the new read-only list only while ApplyRibbonItemAvailabilitySettings runs;
        /// restoring skips any item or group named in it.
        /// </summary>
        private readonly List<string> exceptReadOnlyItems;

        /// <summary>
        /// True while the helper itself changes visibility, so the visibility handlers return
        /// early.
        /// </summary>
        private bool isVisibleItemsUpdating;

        /// <summary>
        /// Number of tracked hidden bar items; BarItems_VisibleCollectionChanged is subscribed only
        /// while this is above zero.
        /// </summary>
        private int isVisibleItemsCollectionChangedCounter;

        /// <summary>
        /// Names applied by the last ApplyRibbonItemVisibilitySettings call, used as the baseline
        /// for the next diff.
        /// </summary>
        private readonly List<string> hiddenBarItemsSettings;

        /// <summary>
        /// Saved Visible value per hidden page or page group name, for IVisibleSupport and plain
        /// pages and groups alike.
        /// </summary>
        private readonly Dictionary<string, bool> hiddenVisibleSupportItemsValues;

        /// <summary>
        /// Saved Visibility per hidden bar item, keyed by the BarItem instance rather than by name.
        /// </summary>
        private readonly Dictionary<BarItem, BarItemVisibility> hiddenBarItemVisibilityValues;

        /// <summary>
        /// Names of pages and groups currently hidden by this helper, read by
        /// GetHiddenByCustomizationRibbonItems.
        /// </summary>
        private readonly List<string> customizationHiddenItems;

        /// <summary>
        /// Holds the new hidden list only while ApplyRibbonItemVisibilitySettings runs; restoring
        /// skips any group or bar item named in it.
        /// </summary>
        private readonly List<string> exceptCustomizationHiddenItems;

        #endregion properties

        #region constructor
        /// <summary>
        /// Only stores the ribbon and form and empties the state; no event is attached until an
        /// item is disabled or hidden.
        /// </summary>
        public RibbonItemAdditionalSettingsHelper(OpRibbon ribbon, Control form)
        {
            this.ribbonBeginUpdated = false;
            this.rootRibbonBeginUpdated = false;
            this.isEnabledItemsUpdating = false;
            this.isEnabledItemsCollectionChangedCounter = 0;

            this.readOnlyItemsSettings = new List<string>();
            this.readOnlyBarItemsEnabledValues = new Dictionary<string, bool>();
            this.exceptReadOnlyItems = new List<string>();
            this.isVisibleItemsUpdating = false;
            this.isVisibleItemsCollectionChangedCounter = 0;

            this.hiddenBarItemsSettings = new List<string>();
            this.hiddenVisibleSupportItemsValues = new Dictionary<string, bool>();
            this.hiddenBarItemVisibilityValues = new Dictionary<BarItem, BarItemVisibility>();
            this.customizationHiddenItems = new List<string>();
            this.exceptCustomizationHiddenItems = new List<string>();

            this.ribbon = ribbon;
            this.form = form;
        }
        #endregion constructor
     
        #region methods
        /// <summary>
        /// Restores names dropped since the last call, then disables newly listed names, and
        /// finally keeps readOnlyItems as the baseline for the next call. Example: previous [A, B]
        /// and new [B, C] restore A, disable C and leave B untouched. A name repeated in the list
        /// is harmless, because SetDisabledBarItem skips items it already tracks.
        /// </summary>
        public void ApplyRibbonItemAvailabilitySettings(List<string> readOnlyItems)
        {
            // Reset per call so BeginUpdate is issued at most once per manager and only when this
            // call actually changes something.
            this.ribbonBeginUpdated = false;
            this.rootRibbonBeginUpdated = false;
            try
            {
                BarItems barItems = this.ribbon.Manager.Items;
                // Kept true while the lists are processed so the EnabledChanged and
                // CollectionChanged handlers ignore the helper's own changes.
                this.isEnabledItemsUpdating = true;
                // Exposing the new list lets restoring a dropped page or group leave alone an item
                // or group that is still listed on its own. Example: old [PageP], new [ItemX] with
                // ItemX on PageP: ItemX stays disabled and keeps the Enabled value saved when
                // PageP was disabled.
                this.exceptReadOnlyItems.AddRange(readOnlyItems);

                foreach (string oldReadOnlyItem in this.readOnlyItemsSettings)
                {
                    if (!readOnlyItems.Contains(oldReadOnlyItem))
                    {
                        // A bar item name takes precedence; only when no bar item has this name is
                        // the string treated as a page or page group name.
                        BarItem itemToUpdate = barItems.Find<BarItem>(i => i.Name == oldReadOnlyItem) as BarItem;
                        if (itemToUpdate != null)
                        {
                            // Opens a batch on the ribbon manager before the first change; later
                            // calls within the same Apply do nothing.
                            BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetEnabledBarItem(itemToUpdate, barItems);
                        }
                        else
                        {
                            this.RestoreEnabledItems(barItems, oldReadOnlyItem);
                        }
                    }
                }

                foreach (string readOnlyItem in readOnlyItems)
                {
                    if (!this.readOnlyItemsSettings.Contains(readOnlyItem))
                    {
                        BarItem itemToUpdate = barItems.Find<BarItem>(i => i.Name == readOnlyItem) as BarItem;
                        if (itemToUpdate != null)
                        {
                            BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetDisabledBarItem(itemToUpdate, barItems);
                        }
                        else
                        {
                            // A name that matches no bar item, page or group changes nothing here,
                            // but it is still stored in the baseline below.
                            this.SetDisabledItems(barItems, readOnlyItem);
                        }
                    }
                }

                // Cleared once both passes are done, because the exception list applies only to
                // this call.
                this.exceptReadOnlyItems.Clear();
            }
            finally
            {
                // Each EndUpdate pairs with the single BeginUpdate recorded by
                // BeginUpdateRibbonBarItems and runs even if a step above throws.
                if (this.ribbonBeginUpdated)
                    this.ribbon.Manager.EndUpdate();

                if (this.rootRibbonBeginUpdated)
                    this.ribbon.RootRibbon.Manager.EndUpdate();
            }

            // The baseline is replaced only after both passes, so the next call diffs against
            // exactly this list.
            this.readOnlyItemsSettings.Clear();
            this.readOnlyItemsSettings.AddRange(readOnlyItems);
            this.isEnabledItemsUpdating = false;
        }

        /// <summary>
        /// Same two-pass diff as ApplyRibbonItemAvailabilitySettings, but bar items are hidden by
        /// setting Visibility to OnlyInCustomizing and pages and groups through Visible; dropped
        /// names get their saved visibility back.
        /// </summary>
        public void ApplyRibbonItemVisibilitySettings(List<string> hiddenItems)
        {
            this.ribbonBeginUpdated = false;
            this.rootRibbonBeginUpdated = false;
            try
            {
                BarItems barItems = this.ribbon.Manager.Items;
                this.isVisibleItemsUpdating = true;
                // While this call runs, restoring a dropped page or group leaves hidden any group
                // or bar item that is still listed by name.
                this.exceptCustomizationHiddenItems.AddRange(hiddenItems);

                foreach (string oldHiddenItem in this.hiddenBarItemsSettings)
                {
                    if (!hiddenItems.Contains(oldHiddenItem))
                    {
                        BarItem itemToUpdate = barItems.Find<BarItem>(i => i.Name == oldHiddenItem) as BarItem;
                        if (itemToUpdate != null)
                        {
                            BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetVisibleBarItem(itemToUpdate, barItems);
                        }
                        else
                        {
                            this.RestoreVisibilityItems(oldHiddenItem, barItems);
                        }
                    }
                }

                foreach (string hiddenItem in hiddenItems)
                {
                    if (!this.hiddenBarItemsSettings.Contains(hiddenItem))
                    {
                        BarItem itemToUpdate = barItems.Find<BarItem>(i => i.Name == hiddenItem) as BarItem;
                        if (itemToUpdate != null)
                        {
                            BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetInvisibleBarItem(itemToUpdate, barItems);
                        }
                        else
                        {
                            // Hiding a page or group here also hides the matching page or group
                            // merged into the root ribbon, when one exists.
                            this.SetInvisibleItems(hiddenItem, barItems);
                        }
                    }
                }

                this.exceptCustomizationHiddenItems.Clear();
            }
            finally
            {
                if (this.ribbonBeginUpdated)
                    this.ribbon.Manager.EndUpdate();

                if (this.rootRibbonBeginUpdated)
                    this.ribbon.RootRibbon.Manager.EndUpdate();
            }

            this.hiddenBarItemsSettings.Clear();
            this.hiddenBarItemsSettings.AddRange(hiddenItems);
            this.isVisibleItemsUpdating = false;
        }

        /// <summary>
        /// Returns names hidden by these settings that would otherwise be shown: pages and groups
        /// whose saved Visible is true or that have no saved value, and bar items whose saved
        /// Visibility is Always or OnlyInRuntime. Example: an item that was OnlyInCustomizing
        /// before being hidden is left out, since it was not shown at runtime anyway.
        /// </summary>
        public List<string> GetHiddenByCustomizationRibbonItems()
        {
            List<string> result = new List<string>();
            List<string> items = new List<string>(this.customizationHiddenItems);
            foreach (string customizationHiddenItem in items)
            {
                if (!this.hiddenVisibleSupportItemsValues.ContainsKey(customizationHiddenItem) ||
                       this.hiddenVisibleSupportItemsValues[customizationHiddenItem])
                {
                    result.Add(customizationHiddenItem);
                }
            }

            foreach (KeyValuePair<BarItem, BarItemVisibility> barItem in this.hiddenBarItemVisibilityValues)
            {
                if (barItem.Value == BarItemVisibility.Always || barItem.Value == BarItemVisibility.OnlyInRuntime)
                {
                    result.Add(barItem.Key.Name);
                }
            }
            return result;
        }
        #endregion methods

        #region Methods: ApplyRibbonItemsAvailabilitySettings

        /// <summary>
        /// Calls BeginUpdate on the given ribbon's manager only the first time per Apply call and
        /// records it in the matching flag. A null ribbon, or one that is neither this ribbon nor
        /// its root ribbon, is ignored.
        /// </summary>
        private void BeginUpdateRibbonBarItems(DevExpress.XtraBars.Ribbon.RibbonControl ribbonC)
        {
            if (ribbonC != null)
            {
                if (ribbonC == this.ribbon)
                {
                    if (!this.ribbonBeginUpdated)
                    {
                        this.ribbonBeginUpdated = true;
                        ribbonC.Manager.BeginUpdate();
                    }
                }
                else if (ribbonC == this.ribbon.RootRibbon)
                {
                    if (!this.rootRibbonBeginUpdated)
                    {
                        this.rootRibbonBeginUpdated = true;
                        ribbonC.Manager.BeginUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Disables the items of the first page or page group with this name, searching each page
        /// category in turn and falling back to the ribbon's own Pages only when no category holds
        /// a match.
        /// </summary>
        private void SetDisabledItems(BarItems barItems, string pageOrGroupName)
        {
            bool isFounded = false;
            foreach (RibbonPageCategory pageCategory in this.ribbon.PageCategories)
            {
                isFounded = this.SetDisabledPageOrPageGroupRibbonItems(barItems, pageOrGroupName, pageCategory.Pages);
                if (isFounded)
                {
                    break;
                }
            }

            if (!isFounded)
            {
                this.SetDisabledPageOrPageGroupRibbonItems(barItems, pageOrGroupName, this.ribbon.Pages);
            }
        }

        /// <summary>
        /// Restoring counterpart of SetDisabledItems; items and groups still named in
        /// exceptReadOnlyItems are skipped further down.
        /// </summary>
        private void RestoreEnabledItems(BarItems barItems, string pageOrGroupName)
        {
            bool isFounded = false;
            foreach (RibbonPageCategory pageCategory in this.ribbon.PageCategories)
            {
                isFounded = this.SetEnabledPageOrPageGroupRibbonItems(barItems, pageOrGroupName, pageCategory.Pages);
                if (isFounded)
                {
                    break;
                }
            }

            if (!isFounded)
            {
                this.SetEnabledPageOrPageGroupRibbonItems(barItems, pageOrGroupName, this.ribbon.Pages);
            }
        }

        /// <summary>
        /// Returns true at the first page whose name matches, disabling the items of all its
        /// groups, or else at the first group with that name on that page; later pages are not
        /// searched. A page's own name is checked before the names of its groups.
        /// </summary>
        private bool SetDisabledPageOrPageGroupRibbonItems(BarItems barItems, string pageOrGroupName, RibbonPageCollection ribbonPages)
        {
            bool result = false;
            foreach (RibbonPage ribbonPage in ribbonPages)
            {
                if (ribbonPage.Name == pageOrGroupName)
                {
                    result = true;
                    this.BeginUpdateRibbonBarItems(this.ribbon);
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        this.SetPageGroupRibbonDisabledItems(ribbonPageGroup, barItems);
                    }
                }
                else
                {
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        if (ribbonPageGroup.Name == pageOrGroupName)
                        {
                            result = true;
                            this.BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetPageGroupRibbonDisabledItems(ribbonPageGroup, barItems);
                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same search as SetDisabledPageOrPageGroupRibbonItems; it returns true on a match even
        /// when the exception list leaves the items disabled.
        /// </summary>
        private bool SetEnabledPageOrPageGroupRibbonItems(BarItems barItems, string pageOrGroupName, RibbonPageCollection ribbonPages)
        {
            bool result = false;
            foreach (RibbonPage ribbonPage in ribbonPages)
            {
                if (ribbonPage.Name == pageOrGroupName)
                {
                    result = true;
                    this.BeginUpdateRibbonBarItems(this.ribbon);
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        this.SetPageGroupRibbonEnabledItems(ribbonPageGroup, barItems);
                    }
                }
                else
                {
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        if (ribbonPageGroup.Name == pageOrGroupName)
                        {
                            result = true;
                            this.BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetPageGroupRibbonEnabledItems(ribbonPageGroup, barItems);
                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only items linked directly in the group are passed on; SetDisabledBarItem descends into
        /// container items itself.
        /// </summary>
        private void SetPageGroupRibbonDisabledItems(RibbonPageGroup ribbonPageGroup, BarItems barItems)
        {
            foreach (BarItemLink barLink in ribbonPageGroup.ItemLinks)
            {
                this.SetDisabledBarItem(barLink.Item, barItems);
            }
        }

        /// <summary>
        /// A group still listed in the new settings, or on a page still listed, is left disabled.
        /// </summary>
        private void SetPageGroupRibbonEnabledItems(RibbonPageGroup ribbonPageGroup, BarItems barItems)
        {
            if (!this.exceptReadOnlyItems.Contains(ribbonPageGroup.Name) &&
                (ribbonPageGroup.Page == null || !this.exceptReadOnlyItems.Contains(ribbonPageGroup.Page.Name)))
            {
                // Each item is still checked by name against exceptReadOnlyItems inside
                // SetEnabledBarItem.
                foreach (BarItemLink barLink in ribbonPageGroup.ItemLinks)
                {
                    this.SetEnabledBarItem(barLink.Item, barItems);
                }
            }
        }

        /// <summary>
        /// Does nothing for a name already tracked, so the first saved Enabled value survives when
        /// an item is reached again through a page, group, container or repeated name.
        /// IEnabledSupport items are watched through EnabledChanged; other items share one
        /// BarItems.CollectionChanged subscription, counted so it is attached once. Example: a
        /// plain container with two plain children adds three entries and raises the counter by
        /// three.
        /// </summary>
        private void SetDisabledBarItem(BarItem barItem, BarItems barItems)
        {
            string barItemName = barItem.Name;
            if (!this.readOnlyBarItemsEnabledValues.ContainsKey(barItemName))
            {
                IEnabledSupport enabledSupportItem = barItem as IEnabledSupport;
                if (enabledSupportItem != null)
                {
                    // Saved before setting false so a later restore returns the item to its own
                    // state rather than to false.
                    this.readOnlyBarItemsEnabledValues[barItemName] = enabledSupportItem.Enabled;
                    enabledSupportItem.Enabled = false;
                    enabledSupportItem.EnabledChanged += this.IEnableItem_EnabledChanged;
                }
                else
                {
                    this.readOnlyBarItemsEnabledValues[barItemName] = barItem.Enabled;
                    barItem.Enabled = false;
                    if (this.isEnabledItemsCollectionChangedCounter == 0)
                    {
                        barItems.CollectionChanged += this.BarItems_CollectionChanged;
                    }
                    this.isEnabledItemsCollectionChangedCounter++;
                }

                // Child links are disabled only when the container itself was not yet tracked.
                if (barItem is BarLinkContainerItem)
                {
                    foreach (BarItemLink barLink in ((BarLinkContainerItem)barItem).ItemLinks)
                    {
                        this.SetDisabledBarItem(barLink.Item, barItems);
                    }
                }
            }
        }

        /// <summary>
        /// Restores only items this helper disabled and whose names are not in the current new
        /// list, removing the entry so the item counts as untracked again. The EnabledChanged
        /// handler is detached before Enabled is restored, so the restore is not caught and
        /// reverted.
        /// </summary>
        private void SetEnabledBarItem(BarItem barItem, BarItems barItems)
        {
            string barItemName = barItem.Name;
            if (this.readOnlyBarItemsEnabledValues.ContainsKey(barItemName) &&
                !this.exceptReadOnlyItems.Contains(barItem.Name))
            {
                IEnabledSupport enabledSupportItem = barItem as IEnabledSupport;
                if (enabledSupportItem != null)
                {
                    enabledSupportItem.EnabledChanged -= this.IEnableItem_EnabledChanged;
                    bool wasEnabled = this.readOnlyBarItemsEnabledValues[barItemName];
                    this.readOnlyBarItemsEnabledValues.Remove(barItemName);
                    enabledSupportItem.Enabled = wasEnabled;
                }
                else
                {
                    // Balances the increment in SetDisabledBarItem; the collection handler is
                    // detached when the last plain item is restored.
                    this.isEnabledItemsCollectionChangedCounter--;
                    if (this.isEnabledItemsCollectionChangedCounter == 0)
                    {
                        barItems.CollectionChanged -= this.BarItems_CollectionChanged;
                    }

                    bool wasEnabled = this.readOnlyBarItemsEnabledValues[barItemName];
                    this.readOnlyBarItemsEnabledValues.Remove(barItemName);
                    barItem.Enabled = wasEnabled;
                }

                // Children are restored only when the container itself was restored, so a
                // container still listed keeps its children disabled.
                if (barItem is BarLinkContainerItem)
                {
                    foreach (BarItemLink barLink in ((BarLinkContainerItem)barItem).ItemLinks)
                    {
                        this.SetEnabledBarItem(barLink.Item, barItems);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a tracked IEnabledSupport item disabled: an outside change is saved as the value
        /// to restore later, and if it enabled the item, the item is set back to false. Setting
        /// isEnabledItemsUpdating around the reset makes any event raised by it return early.
        /// Example: code enables a held item; the saved value becomes true and the item stays
        /// disabled until its name is dropped.
        /// </summary>
        private void IEnableItem_EnabledChanged(object sender, EventArgs e)
        {
            if (!this.isEnabledItemsUpdating && !this.form.IsDisposed)
            {
                IEnabledSupport enabledSupportRibbonItem = sender as IEnabledSupport;
                if (enabledSupportRibbonItem != null)
                {
                    if (this.readOnlyBarItemsEnabledValues.ContainsKey(enabledSupportRibbonItem.Name))
                    {
                        this.readOnlyBarItemsEnabledValues[enabledSupportRibbonItem.Name] =
                            enabledSupportRibbonItem.Enabled;

                        if (enabledSupportRibbonItem.Enabled)
                        {
                            this.isEnabledItemsUpdating = true;
                            enabledSupportRibbonItem.Enabled = false;
                            this.isEnabledItemsUpdating = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disables again any plain bar item with a tracked name that a collection change reports
        /// as enabled; unlike IEnableItem_EnabledChanged it leaves the saved value unchanged.
        /// Matching is by name, so another instance carrying a tracked name is disabled too.
        /// </summary>
        private void BarItems_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (!this.isEnabledItemsUpdating && !this.form.IsDisposed)
            {
                if (e.Element is BarItem && !(e.Element is IEnabledSupport))
                {
                    BarItem createdElement = (BarItem)e.Element;
                    if (this.readOnlyBarItemsEnabledValues.ContainsKey(createdElement.Name))
                    {
                        if (createdElement.Enabled)
                        {
                            this.isEnabledItemsUpdating = true;
                            createdElement.Enabled = false;
                            this.isEnabledItemsUpdating = false;
                        }
                    }
                }
            }
        }
        #endregion Methods: ApplyRibbonItemsAvailabilitySettings

        #region Methods: ApplyRibbonItemVisibilitySettings

        /// <summary>
        /// Hides the first page or page group with this name, checking page categories before the
        /// ribbon's own Pages.
        /// </summary>
        private void SetInvisibleItems(string pageOrGroupName, BarItems barItems)
        {
            bool isFounded = false;
            foreach (RibbonPageCategory pageCategory in this.ribbon.PageCategories)
            {
                isFounded = this.SetInvisiblePageOrPageGroupRibbonItems(pageOrGroupName, pageCategory.Pages, barItems);
                if (isFounded)
                {
                    break;
                }
            }

            if (!isFounded)
            {
                this.SetInvisiblePageOrPageGroupRibbonItems(pageOrGroupName, this.ribbon.Pages, barItems);
            }
        }

        /// <summary>
        /// Restoring counterpart of SetInvisibleItems, with the same search order.
        /// </summary>
        private void RestoreVisibilityItems(string pageOrGroupName, BarItems barItems)
        {
            bool isFounded = false;
            foreach (RibbonPageCategory pageCategory in this.ribbon.PageCategories)
            {
                isFounded = this.SetVisiblePageOrPageGroupRibbonItems(pageOrGroupName, pageCategory.Pages, barItems);
                if (isFounded)
                {
                    break;
                }
            }

            if (!isFounded)
            {
                this.SetVisiblePageOrPageGroupRibbonItems(pageOrGroupName, this.ribbon.Pages, barItems);
            }
        }

        /// <summary>
        /// Like the availability search, but also hides the matched page or group itself before
        /// hiding the items of its groups; a matched page hides its groups' items but leaves the
        /// groups' own visibility alone.
        /// </summary>
        private bool SetInvisiblePageOrPageGroupRibbonItems(string pageOrGroupName, RibbonPageCollection ribbonPages, BarItems barItems)
        {
            bool result = false;
            foreach (RibbonPage ribbonPage in ribbonPages)
            {
                if (ribbonPage.Name == pageOrGroupName)
                {
                    result = true;
                    this.BeginUpdateRibbonBarItems(this.ribbon);
                    this.SetRibbonPageVisibility(ribbonPage);

                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        this.SetPageGroupRibbonInvisibleItems(ribbonPageGroup, barItems);
                    }
                }
                else
                {
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        if (ribbonPageGroup.Name == pageOrGroupName)
                        {
                            result = true;
                            this.BeginUpdateRibbonBarItems(this.ribbon);
                            this.SetRibbonPageGroupVisibility(ribbonPageGroup);
                            this.SetPageGroupRibbonInvisibleItems(ribbonPageGroup, barItems);
                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Restoring a page restores its items group by group, except in groups still listed; a
        /// matched group that is still listed is skipped entirely but still counts as found, which
        /// ends the search.
        /// </summary>
        private bool SetVisiblePageOrPageGroupRibbonItems(string pageOrGroupName, RibbonPageCollection ribbonPages, BarItems barItems)
        {
            bool result = false;
            foreach (RibbonPage ribbonPage in ribbonPages)
            {
                if (ribbonPage.Name == pageOrGroupName)
                {
                    result = true;
                    this.BeginUpdateRibbonBarItems(this.ribbon);
                    this.RestoreRibbonPageVisibility(ribbonPage);

                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        this.RestorePageGroupRibbonVisibleItems(ribbonPageGroup, barItems);
                    }
                }
                else
                {
                    foreach (RibbonPageGroup ribbonPageGroup in ribbonPage.Groups)
                    {
                        if (ribbonPageGroup.Name == pageOrGroupName)
                        {
                            result = true;
                            if (!this.exceptCustomizationHiddenItems.Contains(pageOrGroupName))
                            {
                                this.BeginUpdateRibbonBarItems(this.ribbon);
                                this.RestoreRibbonPageGroupVisibility(ribbonPageGroup);
                                this.RestorePageGroupRibbonVisibleItems(ribbonPageGroup, barItems);
                            }
                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// IVisibleSupport pages go through SetVisibleSupportItemVisibility, which also watches
        /// VisibleChanged; other pages just have Visible saved and set to false, and the saved
        /// value is overwritten on each call.
        /// </summary>
        private void SetRibbonPageVisibility(RibbonPage ribbonPage)
        {
            IVisibleSupport visibleSupportRibbonPage = ribbonPage as IVisibleSupport;

            if (visibleSupportRibbonPage != null)
            {
                this.SetVisibleSupportItemVisibility(visibleSupportRibbonPage);
            }
            else
            {
                this.customizationHiddenItems.AddIfNotContains(ribbonPage.Name);
                this.hiddenVisibleSupportItemsValues[ribbonPage.Name] = ribbonPage.Visible;
                ribbonPage.Visible = false;
            }

            // Hides the matching page merged into the root ribbon as well.
            this.ExpandPageCategoryIfHasNoVisiblePages(ribbonPage, false);
        }

        /// <summary>
        /// Expects a saved value for the page name; the Dictionary indexer throws
        /// KeyNotFoundException when there is none.
        /// </summary>
        private void RestoreRibbonPageVisibility(RibbonPage ribbonPage)
        {
            IVisibleSupport visibleSupportRibbonPage = ribbonPage as IVisibleSupport;
            // Read before the entry is removed, because the merged-page update at the end needs
            // the original value.
            bool visible = this.hiddenVisibleSupportItemsValues[ribbonPage.Name];
            if (visibleSupportRibbonPage != null)
            {
                this.RestoreVisibleSupportItemVisibility(visibleSupportRibbonPage);
            }
            else
            {
                this.customizationHiddenItems.RemoveIfContains(ribbonPage.Name);
                ribbonPage.Visible = visible;
                this.hiddenVisibleSupportItemsValues.Remove(ribbonPage.Name);
            }

            this.ExpandPageCategoryIfHasNoVisiblePages(ribbonPage, visible);
        }

        /// <summary>
        /// Group counterpart of SetRibbonPageVisibility, mirroring the change onto the merged group
        /// in the root ribbon.
        /// </summary>
        private void SetRibbonPageGroupVisibility(RibbonPageGroup ribbonPageGroup)
        {
            IVisibleSupport visibleSupportRibbonPageGroup = ribbonPageGroup as IVisibleSupport;
            if (visibleSupportRibbonPageGroup != null)
            {
                this.SetVisibleSupportItemVisibility(visibleSupportRibbonPageGroup);
            }
            else
            {
                this.customizationHiddenItems.AddIfNotContains(ribbonPageGroup.Name);
                this.hiddenVisibleSupportItemsValues[ribbonPageGroup.Name] = ribbonPageGroup.Visible;
                ribbonPageGroup.Visible = false;
            }

            this.ExpandRibbonPageIfHasNoVisibleGroups(ribbonPageGroup, false);
        }

        private void RestoreRibbonPageGroupVisibility(RibbonPageGroup ribbonPageGroup)
        {
            IVisibleSupport visibleSupportRibbonPageGroup = ribbonPageGroup as IVisibleSupport;
            // Read before the entry is removed, because the merged-group update at the end needs
            // it.
            bool visible = this.hiddenVisibleSupportItemsValues[ribbonPageGroup.Name];
            if (visibleSupportRibbonPageGroup != null)
            {
                this.RestoreVisibleSupportItemVisibility(visibleSupportRibbonPageGroup);
            }
            else
            {
                this.customizationHiddenItems.RemoveIfContains(ribbonPageGroup.Name);
                ribbonPageGroup.Visible = visible;
                this.hiddenVisibleSupportItemsValues.Remove(ribbonPageGroup.Name);
            }

            this.ExpandRibbonPageIfHasNoVisibleGroups(ribbonPageGroup, visible);
        }

        /// <summary>
        /// Records the name and its current Visible, then hides it; the handler is attached only
        /// after the change, so this hide is never seen by it.
        /// </summary>
        private void SetVisibleSupportItemVisibility(IVisibleSupport visibleSupportRibbonItem)
        {
            this.customizationHiddenItems.AddIfNotContains(visibleSupportRibbonItem.Name);
            this.hiddenVisibleSupportItemsValues[visibleSupportRibbonItem.Name] =
                visibleSupportRibbonItem.Visible;
            visibleSupportRibbonItem.Visible = false;

            visibleSupportRibbonItem.VisibleChanged += this.IVisibleSupport_VisibleChanged;
        }

        /// <summary>
        /// Detaches the handler before restoring Visible so the restore is not reverted; the saved
        /// value may have been updated by IVisibleSupport_VisibleChanged since hiding.
        /// </summary>
        private void RestoreVisibleSupportItemVisibility(IVisibleSupport visibleSupportItem)
        {
            this.customizationHiddenItems.RemoveIfContains(visibleSupportItem.Name);
            visibleSupportItem.VisibleChanged -= this.IVisibleSupport_VisibleChanged;
            bool wasVisible = this.hiddenVisibleSupportItemsValues[visibleSupportItem.Name];
            this.hiddenVisibleSupportItemsValues.Remove(visibleSupportItem.Name);
            visibleSupportItem.Visible = wasVisible;
        }

        private void SetPageGroupRibbonInvisibleItems(RibbonPageGroup ribbonPageGroup, BarItems barItems)
        {
            foreach (BarItemLink barLink in ribbonPageGroup.ItemLinks)
            {
                this.SetInvisibleBarItem(barLink.Item, barItems);
            }
        }

        /// <summary>
        /// A group still named in the new hidden list keeps its items hidden even when its page is
        /// restored.
        /// </summary>
        private void RestorePageGroupRibbonVisibleItems(RibbonPageGroup ribbonPageGroup, BarItems barItems)
        {
            if (!this.exceptCustomizationHiddenItems.Contains(ribbonPageGroup.Name))
            {
                foreach (BarItemLink barLink in ribbonPageGroup.ItemLinks)
                {
                    this.SetVisibleBarItem(barLink.Item, barItems);
                }
            }
        }

        /// <summary>
        /// Tracking is by BarItem instance, so reaching the same item again keeps the first saved
        /// Visibility. OnlyInCustomizing keeps the item out of the runtime ribbon while it stays
        /// available in customization. The collection handler is attached when the first item is
        /// tracked, and the counter counts containers and children alike.
        /// </summary>
        private void SetInvisibleBarItem(BarItem barItem, BarItems barItems)
        {
            if (!this.hiddenBarItemVisibilityValues.ContainsKey(barItem))
            {
                this.hiddenBarItemVisibilityValues[barItem] = barItem.Visibility;
                barItem.Visibility = BarItemVisibility.OnlyInCustomizing;

                if (this.isVisibleItemsCollectionChangedCounter == 0)
                {
                    barItems.CollectionChanged += this.BarItems_VisibleCollectionChanged;
                }

                this.isVisibleItemsCollectionChangedCounter++;

                if (barItem is BarLinkContainerItem)
                {
                    foreach (BarItemLink barLink in ((BarLinkContainerItem)barItem).ItemLinks)
                    {
                        this.SetInvisibleBarItem(barLink.Item, barItems);
                    }
                }
            }
        }

        /// <summary>
        /// Restores only tracked items whose names are not in the new hidden list; a container that
        /// stays hidden keeps its children hidden.
        /// </summary>
        private void SetVisibleBarItem(BarItem barItem, BarItems barItems)
        {
            if (this.hiddenBarItemVisibilityValues.ContainsKey(barItem) &&
                !this.exceptCustomizationHiddenItems.Contains(barItem.Name))
            {
                // Balances the increment in SetInvisibleBarItem; the handler is detached when the
                // last tracked item is restored.
                this.isVisibleItemsCollectionChangedCounter--;
                if (this.isVisibleItemsCollectionChangedCounter == 0)
                {
                    barItems.CollectionChanged -= this.BarItems_VisibleCollectionChanged;
                }
                BarItemVisibility previousVisibility = this.hiddenBarItemVisibilityValues[barItem];
                this.hiddenBarItemVisibilityValues.Remove(barItem);
                barItem.Visibility = previousVisibility;

                if (barItem is BarLinkContainerItem)
                {
                    foreach (BarItemLink barLink in ((BarLinkContainerItem)barItem).ItemLinks)
                    {
                        this.SetVisibleBarItem(barLink.Item, barItems);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the page's visibility onto the same-named page inside the same-named category
        /// among the root ribbon's merged categories, showing that category first when making the
        /// page visible. Pages without a category, or a ribbon without a root ribbon, are not
        /// mirrored.
        /// </summary>
        private void ExpandPageCategoryIfHasNoVisiblePages(RibbonPage rp, bool isVisible)
        {
            if (this.ribbon.RootRibbon != null && rp.Category != null)
            {
                RibbonPageCategory rpc =
                    this.ribbon.RootRibbon.MergedCategories.Find<RibbonPageCategory>(i => i.Name == rp.Category.Name) as RibbonPageCategory;
                if (rpc != null)
                {
                    RibbonPage mergedRp = rpc.Pages.Find<RibbonPage>(i => i.Name == rp.Name) as RibbonPage;
                    if (mergedRp != null)
                    {
                        if (isVisible && !mergedRp.Category.Visible)
                        {
                            mergedRp.Category.Visible = true;
                        }
                        mergedRp.Visible = isVisible;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the group's visibility onto the same-named group of the matching merged page in
        /// the root ribbon; only groups on a page that belongs to a category are handled, and the
        /// merged category is never changed.
        /// </summary>
        private void ExpandRibbonPageIfHasNoVisibleGroups(RibbonPageGroup rpg, bool isVisible)
        {
            if (this.ribbon.RootRibbon != null && rpg.Page != null && rpg.Page.Category != null)
            {
                RibbonPageCategory rpc =
                    this.ribbon.RootRibbon.MergedCategories.Find<RibbonPageCategory>(i => i.Name == rpg.Page.Category.Name) as RibbonPageCategory;
                if (rpc != null)
                {
                    RibbonPage mergedRp = rpc.Pages.Find<RibbonPage>(i => i.Name == rpg.Page.Name) as RibbonPage;
                    if (mergedRp != null)
                    {
                        RibbonPageGroup mergedRpg = mergedRp.Groups.Find<RibbonPageGroup>(i => i.Name == rpg.Name) as RibbonPageGroup;
                        if (mergedRpg != null)
                        {
                            mergedRpg.Visible = isVisible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a tracked BarItem reports a Visibility other than OnlyInCustomizing that differs
        /// from the saved one, the new value becomes the value to restore, and if
        /// GetRunTimeVisibility then reports true, the item is pushed back to OnlyInCustomizing.
        /// Example: saved Never, outside code sets Always: the saved value becomes Always, and
        /// dropping the name later restores Always.
        /// </summary>
        private void BarItems_VisibleCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (!this.isVisibleItemsUpdating && !this.form.IsDisposed)
            {
                BarItem changedItem = e.Element as BarItem;
                if (changedItem != null)
                {
                    BarItemVisibility newVisibility = changedItem.Visibility;
                    if (newVisibility != BarItemVisibility.OnlyInCustomizing && this.hiddenBarItemVisibilityValues.ContainsKey(changedItem))
                    {
                        if (newVisibility != this.hiddenBarItemVisibilityValues[changedItem])
                        {
                            this.hiddenBarItemVisibilityValues[changedItem] = newVisibility;

                            if (changedItem.GetRunTimeVisibility())
                            {
                                this.isVisibleItemsUpdating = true;
                                changedItem.Visibility = BarItemVisibility.OnlyInCustomizing;
                                this.isVisibleItemsUpdating = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for IVisibleSupport pages and groups, matched by name: an outside Visible
        /// change becomes the value to restore, and a change to visible is undone at once, with
        /// isVisibleItemsUpdating set so the handler ignores its own reset.
        /// </summary>
        private void IVisibleSupport_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.isVisibleItemsUpdating && !this.form.IsDisposed)
            {
                if (sender is IVisibleSupport)
                {
                    IVisibleSupport visibleRibbonItem = (IVisibleSupport)sender;
                    if (this.hiddenVisibleSupportItemsValues.ContainsKey(visibleRibbonItem.Name))
                    {
                        this.hiddenVisibleSupportItemsValues[visibleRibbonItem.Name] = visibleRibbonItem.Visible;

                        if (visibleRibbonItem.Visible)
                        {
                            this.isVisibleItemsUpdating = true;
                            visibleRibbonItem.Visible = false;
                            this.isVisibleItemsUpdating = false;
                        }
                    }
                }
            }
        }
        #endregion Methods: ApplyRibbonItemVisibilitySettings
    }
}
