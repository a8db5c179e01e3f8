/*
 * Registers the Op ribbon item classes with the DevExpress bar paint style and builds Op view
 * infos for Op ribbon links. The first read of PaintStyle that finds an item info collection runs
 * RegisterInfo once; it hides the stock bar classes at design time, then adds or replaces the Op
 * entries by name. CreateItemViewInfo picks a view info class from the link's runtime type. Three
 * custom events are kept in the inherited Events list, and other code fires them through the Raise
 * methods. EnsureShowLink and GetRibbon work on the root ribbon of the ribbon given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using Optima.Common.Helpers;

using OpRibbonButtonGroup = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonGroup;
using OpRibbonButtonGroupLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonGroupLink;
using OpRibbonButtonGroupLinkViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonGroupLinkViewInfo;
using OpRibbonButtonGroupViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonGroupViewInfo;
using OpRibbonButtonLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonLink;
using OpRibbonButtonLinkViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonLinkViewInfo;
using OpRibbonButtonViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonViewInfo;
using OpRibbonCheck = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonCheck;
using OpRibbonEditItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonEditItem;
using OpRibbonGalleryBarItemLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonGalleryBarItemLink;
using OpRibbonGalleryBarItemLinkViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonGalleryBarItemLinkViewInfo;
using OpRibbonGalleryBarItemViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonGalleryBarItemViewInfo;
using OpRibbonLinkContainerItemLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonLinkContainerItemLink;
using OpRibbonLinkContainerItemLinkViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonLinkContainerItemLinkViewInfo;
using OpRibbonLinkContainerItemViewInfo = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonLinkContainerItemViewInfo;
using OpRibbonStaticItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonStaticItem;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonBarManager : RibbonBarManager
    {
        /// <summary>
        /// Set once in the constructor; EnsureShowLink and GetRibbon use its RootRibbon, not this
        /// ribbon itself.
        /// </summary>
        private readonly OpRibbon _ribbon;

        /// <summary>
        /// Static key objects name each event in the per-instance Events list, so a manager stores
        /// a delegate only once something subscribes.
        /// </summary>
        private static readonly object itemPopupEventKey = new object();
        public event EventHandler<ItemPopupEventArgs> ItemPopup
        {
            add { Events.AddHandler(itemPopupEventKey, value); }
            remove { Events.RemoveHandler(itemPopupEventKey, value); }
        }
        /// <summary>
        /// Looks up the delegate under the key at call time; with no subscribers the lookup gives
        /// null and nothing runs. Handlers get this manager as sender and run in subscription
        /// order.
        /// </summary>
        protected internal void RaiseItemPopup(ItemPopupEventArgs e)
        {
            EventHandler<ItemPopupEventArgs> eh = Events[itemPopupEventKey] as EventHandler<ItemPopupEventArgs>;
            if (eh != null) eh(this, e);
        }


        private static readonly object beforeItemClickEventKey = new object();
        public event EventHandler<BeforeItemClickEventArgs> BeforeItemClick
        {
            add { Events.AddHandler(beforeItemClickEventKey, value); }
            remove { Events.RemoveHandler(beforeItemClickEventKey, value); }
        }

        /// <summary>
        /// Same lookup-and-invoke pattern as RaiseItemPopup, keyed by beforeItemClickEventKey.
        /// </summary>
        protected internal void RaiseBeforeItemClick(BeforeItemClickEventArgs e)
        {
            EventHandler<BeforeItemClickEventArgs> eh = Events[beforeItemClickEventKey] as EventHandler<BeforeItemClickEventArgs>;
            if (eh != null) eh(this, e);
        }

        private static readonly object shortcutPressedEventKey = new object();
        public event EventHandler<ShortcutPressedEventArgs> ShortcutPressed
        {
            add { Events.AddHandler(shortcutPressedEventKey, value); }
            remove { Events.RemoveHandler(shortcutPressedEventKey, value); }
        }

        /// <summary>
        /// Same pattern again, keyed by shortcutPressedEventKey.
        /// </summary>
        protected internal void RaiseShortcutPressed(ShortcutPressedEventArgs e)
        {
            EventHandler<ShortcutPressedEventArgs> eh = Events[shortcutPressedEventKey] as EventHandler<ShortcutPressedEventArgs>;
            if (eh != null) eh(this, e);
        }

        /// <summary>
        /// Set by PaintStyle after RegisterInfo so registration runs once per manager. It is
        /// public, so setting it back to false makes the next PaintStyle read register again.
        /// </summary>
        private bool _registered = false;
        public bool Registered
        {
            get { return _registered; }
            set { _registered = value; }
        }

        protected override BarManagerPaintStyle PaintStyle{
            get
            {
                // The check of Registered and the registration both happen inside the lock, so two
                // threads reading PaintStyle together cannot both register.
                lock (this)
                {
                    // Registration waits for the base paint style to have an item info collection;
                    // until then each read returns the base style and checks again next time.
                    if (base.PaintStyle.ItemInfoCollection != null && !Registered){
                        BarItemInfoCollection info = base.PaintStyle.ItemInfoCollection;
                        RegisterInfo(info);
                        Registered = true;
                    }
                }
                return base.PaintStyle;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The method creates registration entries for each ribbon link")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "DevExpress.Utils.About.ProductInfo.BarItemInfos.Add(System.String,System.String,System.Int32,System.Type,System.Type,DevExpress.XtraEditors.Customization.IUserLookAndFeel,DevExpress.XtraBars.Painters.BarLinkPainter,DevExpress.XtraBars.Painters.BarLinkPainter)")]
        private void RegisterInfo(BarItemInfoCollection collection)
        {
            // Runs before the Op entries are added, so stock classes are hidden whether or not an
            // Op class replaces them.
            UnregisterBarClassInfo(collection);

            // Each entry ties a class name and caption to its item, link and link view info types
            // and to a stock link painter built on the current paint style.
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonButton", "OpButton", 0, typeof(OpRibbonButton), typeof(OpRibbonButtonLink), typeof(OpRibbonButtonLinkViewInfo), new BarButtonLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonCheck", "OpCheck", 9, typeof(OpRibbonCheck), typeof(OpRibbonCheckLink), typeof(OpRibbonCheckLinkViewInfo), new BarBaseButtonLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonSubItem", "OpMenu", 1, typeof(OpRibbonSubItem), typeof(OpRibbonSubItemLink), typeof(OpRibbonSubItemLinkViewInfo), new BarCustomContainerLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonStaticItem", "OpStaticText", 2, typeof(OpRibbonStaticItem), typeof(OpRibbonStaticItemLink), typeof(OpRibbonStaticItemLinkViewInfo), new BarStaticLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonEditItem", "OpEdit", 3, typeof(OpRibbonEditItem), typeof(OpRibbonEditItemLink), typeof(OpRibbonEditItemLinkViewInfo), new BarEditLinkPainter(base.PaintStyle), true, true));

            AddNewClassInfo(collection, new BarItemInfo("OpRibbonLinkContainerItem", "OpLinkContainer", 4, typeof(OpRibbonLinkContainerItem), typeof(OpRibbonLinkContainerItemLink), typeof(OpRibbonLinkContainerItemLinkViewInfo), new BarCustomContainerLinkPainter(base.PaintStyle), true, true));

            AddNewClassInfo(collection, new BarItemInfo("OpRibbonListItem", "Op String List", 6, typeof(OpRibbonListItem), typeof(OpRibbonListItemLink), typeof(OpRibbonListItemLinkViewInfo), new BarCustomContainerLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonMdiChildrenListItem", "Op Mdi children list", 7, typeof(OpRibbonMdiChildrenListItem), typeof(OpRibbonMdiChildrenListItemLink), typeof(OpRibbonMdiChildrenListItemLinkViewInfo), new BarCustomContainerLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonGalleryBarItem", "OpRibbonGallery", 11, typeof(OpRibbonGalleryBarItem), typeof(OpRibbonGalleryBarItemLink), typeof(OpRibbonGalleryBarItemLinkViewInfo), new BarButtonLinkPainter(base.PaintStyle), true, true));
            AddNewClassInfo(collection, new BarItemInfo("OpRibbonButtonGroup", "OpButtonGroup", 10, typeof(OpRibbonButtonGroup), typeof(OpRibbonButtonGroupLink), typeof(OpRibbonButtonGroupLinkViewInfo), new BarCustomContainerLinkPainter(base.PaintStyle), true, true));
        }

        /// <summary>
        /// Names of stock bar item classes, looked up by name in the collection. There are 13,
        /// against 10 Op entries, so BarLargeButtonItem, BarToolbarsListItem and
        /// BarLinkContainerExItem are hidden with no Op counterpart.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        static readonly List<string> _barClassesToUnregister = new List<string>() { "BarButtonItem", "BarCheckItem", "BarSubItem", "BarStaticItem", "BarEditItem", "BarLargeButtonItem", "BarLinkContainerItem", "BarListItem", "BarMdiChildrenListItem", "BarToolbarsListItem", "BarLinkContainerExItem", "RibbonGalleryBarItem", "BarButtonGroup" };

        /// <summary>
        /// Acts only when DesignModeCheck reports design mode; at run time the stock entries are
        /// left as they are.
        /// </summary>
        private void UnregisterBarClassInfo(BarItemInfoCollection collection)
        {
            if (DesignModeCheck.DesignMode)
            {
                foreach (string barItemName in _barClassesToUnregister)
                {
                    try
                    {
                        // Clears private fields through reflection. Any exception for one name is
                        // discarded by the empty catch and the loop goes on with the next name.
                        ReflectionHelper.SetField(typeof(BarClassInfo), collection[barItemName], "designTimeVisible", false);
                        ReflectionHelper.SetField(typeof(BarItemInfo), collection[barItemName], "supportRibbon", false);
                    }
                    catch { }
                }

            }
        }

        /// <summary>
        /// Replaces by name: an entry with the same Name is removed before the add, so repeated
        /// registration (for example after Registered is reset) swaps OpRibbonButton rather than
        /// adding a second one.
        /// </summary>
        private void AddNewClassInfo(BarItemInfoCollection collection, BarItemInfo info)
        {
            if (collection[info.Name] != null)
            {
                collection.Remove(collection[info.Name]);
            }
            collection.Add(info);
        }

        protected override void FillAdditionalBarItemInfoCollection(BarItemInfoCollection coll)
        {

            base.FillAdditionalBarItemInfoCollection(coll);
        }

        /// <summary>
        /// Checks link types in a fixed order, and the first match decides the view info; links of
        /// no listed type get the base view info.
        /// </summary>
        protected override RibbonItemViewInfo CreateItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
        {
            if (item is OpRibbonButtonLink)
            {
                OpRibbonButtonLink link = item as OpRibbonButtonLink;
                // ActAsDropDown is checked before ButtonStyle, so a button with both set gets the
                // drop-down view info, not the split-button one.
                if (link.Item.ActAsDropDown){
                    return new OpRibbonDropDownItemViewInfo(viewInfo, item);
                }
                if (link.Item.ButtonStyle == BarButtonStyle.DropDown){
                    return new OpRibbonSplitButtonItemViewInfo(viewInfo, item);
                }
                return new OpRibbonButtonViewInfo(viewInfo, item);                
            }
            if (item is OpRibbonCheckLink)
            {
                return new OpRibbonCheckViewInfo(viewInfo, item);
            }
            if (item is OpRibbonButtonGroupLink){
                return new OpRibbonButtonGroupViewInfo(viewInfo, item);
            }
            if (item is OpRibbonEditItemLink)
            {
                OpRibbonEditItemLink link = item as OpRibbonEditItemLink;
                // An edit link with no editor falls back to the base view info. With an editor,
                // UseParentBackground is copied from the ribbon's TransparentEditors each time a
                // view info is built.
                if (link.Edit != null){
                    link.Edit.UseParentBackground = Ribbon.TransparentEditors;
                    return new OpRibbonEditItemViewInfo(viewInfo, item);
                }
                else{
                    return base.CreateItemViewInfo(viewInfo, item);
                }

            }
            if (item is OpRibbonGalleryBarItemLink){

                // The base view info is built only to see which kind base would choose: an
                // in-ribbon gallery becomes the Op gallery view info, anything else the Op
                // drop-down view info, and the base object is discarded.
                RibbonItemViewInfo info = base.CreateItemViewInfo(viewInfo, item);
                if (info is InRibbonGalleryRibbonItemViewInfo){
                    return new OpRibbonGalleryBarItemViewInfo(viewInfo, item);
                }
                return new OpRibbonDropDownItemViewInfo(viewInfo, item);
            }
            if (item is OpRibbonLinkContainerItemLink)
            {
                return new OpRibbonLinkContainerItemViewInfo(viewInfo, item);
            }
            if (item is OpRibbonListItemLink)
            {
                return new OpRibbonListItemViewInfo(viewInfo, item);
            }
            if (item is OpRibbonMdiChildrenListItemLink)
            {
                return new OpRibbonMdiChildrenListItemViewInfo(viewInfo, item);
            }
            if (item is OpRibbonStaticItemLink)
            {
                return new OpRibbonStaticItemViewInfo(viewInfo, item);
            }
            if (item is OpRibbonSubItemLink)
            {
                return new OpRibbonSubItemViewInfo(viewInfo, item);
            }

            return base.CreateItemViewInfo(viewInfo, item);
        }

        /// <summary>
        /// Holds the most recent result of CreateSelectionInfo, so SelectionInfo is null until that
        /// has run.
        /// </summary>
        OpRibbonSelectionInfo selectionInfo;
        protected override BarSelectionInfo CreateSelectionInfo()
        {
            selectionInfo = new OpRibbonSelectionInfo(this);
            return selectionInfo;
        }

        /// <summary>
        /// Makes the base RaiseShortcutItemClick callable from outside the manager.
        /// </summary>
        public void RaiseShortcutItemClick(ShortcutItemClickEventArgs e){
            base.RaiseShortcutItemClick(e);
        }

        public OpRibbonSelectionInfo SelectionInfo{
            get { return selectionInfo; }
        }

        /// <summary>
        /// Shows the root ribbon if it is minimized, then selects the page that
        /// BarItemExtensions.GetPage finds for the link, in that order.
        /// </summary>
        public void EnsureShowLink(BarItemLink link)
        {
            OpRibbon rootRibbon = _ribbon.RootRibbon;
            rootRibbon.ShowRibbonIfMinimized();
            DevExpress.XtraBars.Ribbon.RibbonPage page = BarItemExtensions.GetPage(link);
            rootRibbon.SelectedPage = page;
        }

        public RibbonControl GetRibbon(){
            return _ribbon.RootRibbon;
        }
                
        public OpRibbonBarManager(OpRibbon ribbon) : base(ribbon)
        {
            _ribbon = ribbon;
        }

        /// <summary>
        /// After the base SetForm, if Form is not null, removes the ControlWndHook entry for
        /// OnForm_WindowProc from that form, so its window messages stop reaching that handler
        /// through the hook.
        /// </summary>
        protected override void SetForm(System.Windows.Forms.Control value)
        {
            base.SetForm(value);
            if (this.Form != null)
            {
                DevExpress.Utils.Win.Hook.ControlWndHook.RemoveHook(this.Form, new DevExpress.Utils.Win.Hook.MsgEventHandler(this.OnForm_WindowProc), null);
            }
            
        }
    }
}
