/*
 * Extension methods that build ribbon buttons and sub-items, give them a caption and an optional
 * click handler, and add them to a BarLinksHolder. Each returns the new item so callers can go on
 * configuring it. Overloads taking a parent add the item to that parent and leave the extended
 * menu unused.
 */
#region using
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls.Ribbon;
#endregion

namespace Optima.Common.View.WinForms.Components
{
    public static class OpPopupMenuExtensions
    {
        /// <summary>
        /// addSeparator starts a new group at the item's link, which the bar shows with a separator
        /// before it.
        /// </summary>
        public static OpRibbonButton AddItem(this BarLinksHolder menu, string text, bool addSeparator, ItemClickEventHandler onClick)
        {
            return new OpRibbonButton().AddTo(menu, text, addSeparator, onClick);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, string text, ItemClickEventHandler onClick)
        {
            return new OpRibbonButton().AddTo(menu, text, onClick);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, string text, ItemClickEventHandler onClick, string description)
        {
            return new OpRibbonButton().AddTo(menu, text, onClick, description);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, string text)
        {
            // The typed null selects the handler overload, so the button is added with no click
            // handler.
            return menu.AddItem(text, (ItemClickEventHandler)null);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, BarLinksHolder parent, string text, bool addSeparator, ItemClickEventHandler onClick)
        {
            return new OpRibbonButton().AddTo(parent, text, addSeparator, onClick);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, BarLinksHolder parent, string text, ItemClickEventHandler onClick)
        {
            // Same as the parent overload above with addSeparator false.
            return new OpRibbonButton().AddTo(parent, text, false, onClick);
        }

        public static OpRibbonButton AddItem(this BarLinksHolder menu, BarLinksHolder parent, string text)
        {
            return menu.AddItem(parent, text, (ItemClickEventHandler)null);
        }

        public static OpRibbonSubItem AddSubItem(this BarLinksHolder menu, string text)
        {
            return menu.AddSubItem(text, (ItemClickEventHandler)null);
        }

        public static OpRibbonSubItem AddSubItem(this BarLinksHolder menu, string text, ItemClickEventHandler onClick)
        {
            return new OpRibbonSubItem().AddTo(menu, text, onClick);
        }

        public static OpRibbonSubItem AddSubItem(this BarLinksHolder menu, BarLinksHolder parent, string text, ItemClickEventHandler onClick)
        {
            return new OpRibbonSubItem().AddTo(parent, text, onClick);
        }

        public static OpRibbonSubItem AddSubItem(this BarLinksHolder menu, BarLinksHolder parent, string text)
        {
            return menu.AddSubItem(parent, text, (ItemClickEventHandler)null);
        }

        static T AddTo<T>(this T item, BarLinksHolder holder, string text, ItemClickEventHandler onClick)
            where T : BarItem
        {
            return item.AddTo(holder, text, false, onClick);
        }

        /// <summary>
        /// Caption and handler are set before the item is added. A null handler is never
        /// subscribed. beginGroup is applied to the returned link, not the item, so it affects only
        /// this placement.
        /// </summary>
        static T AddTo<T>(this T item, BarLinksHolder holder, string text, bool beginGroup, ItemClickEventHandler onClick)
            where T : BarItem
        {
            item.Caption = text;
            if (onClick != null) item.ItemClick += onClick;
            BarItemLink link = holder.AddItem(item);
            if (beginGroup)
                link.BeginGroup = true;
            return item;
        }

        /// <summary>
        /// Description is set after adding and only when non-empty; this overload never starts a
        /// group.
        /// </summary>
        static T AddTo<T>(this T item, BarLinksHolder menu, string text, ItemClickEventHandler onClick, string description)
            where T : BarItem
        {
            item.Caption = text;
            if (onClick != null) item.ItemClick += onClick;
            menu.AddItem(item);
            if (!string.IsNullOrEmpty(description))
                item.Description = description;
            return item;
        }
    }
}
