/*
 * Extension helpers that answer questions about ribbon bar items and their links, and turn bar
 * items into popup menu items. Page and ribbon lookups go through the link's owning collection.
 * They give an answer only when the link sits inside a ribbon page group, and otherwise return
 * false or null. HasVisibleLinks reads page and group visibility through the GetVisibility
 * extensions, so the shadowed Visible of the Op page and group types is used. ToMenuItem hands off
 * to a converter that the item supplies itself, or else to a standard adapter.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using BarItemMenuAdapters;
using MenuConverters;
using System.Linq;
using System.Windows.Forms;

using IMenuConverterFactory = MenuConverters.IMenuConverterFactory;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public static class BarItemExtensions
   {
      /// <summary>
      /// True only when the link belongs to a ribbon page group whose page is the given page; links
      /// held anywhere else give false.
      /// </summary>
      public static bool IsItemVisible(this BarItemLink currentLink, RibbonPage visiblePage)
      {
         if (currentLink.LinkedObject is RibbonPageGroupItemLinkCollection)
         {
            var links = (RibbonPageGroupItemLinkCollection)currentLink.LinkedObject;
            var group = links.PageGroup;
            var page = group.Page;
            return page == visiblePage;
         }
         return false;
      }

      /// <summary>
      /// Walks Links in order and skips links with no ribbon, a hidden ribbon or a hidden link;
      /// returns null when nothing passes.
      /// </summary>
      public static BarItemLink FirstVisibleLink(this BarItem barItem)
      {
         // first not-null link from barItem.Links which isVisible == true
         foreach (BarItemLink link in barItem.Links)
         {
            var ribbon = link.GetRibbon();
            if ((ribbon == null) || !ribbon.Visible) continue;
            if (!link.Visible) continue;
            return link;
         }
         return null;
      }

      /// <summary>
      /// Null when the link is not inside a ribbon page group.
      /// </summary>
      public static RibbonPage GetPage(this BarItemLink currentLink)
      {
         if (currentLink.LinkedObject is RibbonPageGroupItemLinkCollection)
         {
            var links = (RibbonPageGroupItemLinkCollection)currentLink.LinkedObject;
            var group = links.PageGroup;
            return group.Page;
         }
         return null;
      }

      /// <summary>
      /// Reached through the group's page, so it is null for links outside a ribbon page group.
      /// </summary>
      public static RibbonControl GetRibbon(this BarItemLink currentLink)
      {
         if (currentLink.LinkedObject is RibbonPageGroupItemLinkCollection)
         {
            var links = (RibbonPageGroupItemLinkCollection)currentLink.LinkedObject;
            var group = links.PageGroup;
            return group.Page.Ribbon;
         }
         return null;
      }

      /// <summary>
      /// An item with no manager is never visible. Always and OnlyInRuntime give true, and every
      /// other Visibility value gives false.
      /// </summary>
      public static bool GetRunTimeVisibility(this BarItem item)
      {
         if (item.Manager == null)
         {
            return false;
         }
         if (item.Visibility != BarItemVisibility.Always)
         {
            return item.Visibility == BarItemVisibility.OnlyInRuntime;
         }
         return true;
      }

      /// <summary>
      /// Over visible pages and visible groups, ORs together whether any link is visible with an
      /// item not set to Never. A category with no pages gives false.
      /// </summary>
      public static bool HasVisibleLinks(this RibbonPageCategory category)
      {
         return category.Pages
             .Cast<RibbonPage>()
             .Where(page => page.GetVisibility())
             .Aggregate(false, (current1, page) => page.Groups
                 .Cast<RibbonPageGroup>()
                 .Where(g => g.GetVisibility())
                 .Aggregate(current1, (current, group) =>
                     current | group
                         .ItemLinks
                         .OfType<BarItemLink>()
                         .Any(l => l.Visible && l.Item.Visibility != BarItemVisibility.Never)));
      }

      /// <summary>
      /// Bitwise-ORs the two key values and casts the result to the WinForms Shortcut enum.
      /// </summary>
      internal static Shortcut ToWinFormsShortcut(this BarShortcut a)
      {
         return (Shortcut)((int)a.Key | (int)a.SecondKey);
      }

      public static DXMenuItem ToMenuItem(this BarItem item)
      {
         return item.ToMenuItem(null);
      }

      /// <summary>
      /// An item that implements IMenuConverterFactory builds its own converter. Any other item is
      /// wrapped in a BarItemMenuAdapter; link may be null, as in the overload above.
      /// </summary>
      public static DXMenuItem ToMenuItem(this BarItem item, BarItemLink link)
      {
         var ext = item as IMenuConverterFactory;
         var converter = ext == null
                            ? new BarItemMenuAdapter(item, link)
                            : ext.CreateMenuConverter(link);
         return converter.GetMenuItem();
      }
   }
}
