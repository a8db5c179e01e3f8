/*
 * Finds the bar item for a pressed shortcut and runs it, with extra handling for items that also
 * have a drop-down shortcut. The merged ribbon's manager is searched before this ribbon's own
 * manager. A drop-down shortcut raises a cancellable ShortcutItemClick through the manager, then
 * opens the matching link's drop-down or arrow. Other shortcuts go to the base handling. Both
 * paths raise ShortcutPressed when the shortcut is handled, and key-down bar activation is blocked
 * while system shortcuts are off.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.MessageFilter;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;
using Optima.Common.Helpers;
using DropDownShortcuts;
using System.Linq;


using IDropDownHost = DropDowns.IDropDownHost;
using IShortcutHost = Shortcuts.IShortcutHost;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   // Manages the Ribbon selection and the handling of item shortcuts,
   // including the drop-down shortcuts of the items.
   public class OpRibbonSelectionInfo : RibbonSelectionInfo
   {
      private readonly OpRibbonBarManager _manager;

      public OpRibbonSelectionInfo(OpRibbonBarManager manager) : base(manager)
      {
         _manager = manager;
      }

      /// <summary>
      /// A shortcut that does not exist matches nothing. When both managers hold a match, the
      /// merged ribbon's item wins.
      /// </summary>
      protected override BarItem ItemByShortcut(BarShortcut sh)
      {
         if (!sh.IsExist)
         {
            return null;
         }
         BarItem result = null;
         if (Ribbon.MergedRibbon != null)
         {
            result = ItemByShortcut(sh, Ribbon.MergedRibbon.Manager);
         }
         return result ?? ItemByShortcut(sh, Manager);
      }

      /// <summary>
      /// Returns the first item in manager order that is enabled, matches the shortcut as its
      /// ItemShortcut or its DropDownShortcut, and is visible at run time or set to fire while
      /// invisible.
      /// </summary>
      private BarItem ItemByShortcut(BarShortcut a, RibbonBarManager b)
      {
         foreach (BarItem barItem in b.Items)
         {
            var iExtended = barItem as IDropDownShortcutHost;
            var runtime = barItem is IShortcutHost && ((IShortcutHost)barItem).FireShortcutWhenInvisible;
            if ((barItem.GetRunTimeVisibility() || runtime) && barItem.Enabled && (barItem.ItemShortcut == a || (iExtended != null && iExtended.DropDownShortcut == a)))
            {
               return barItem;
            }
         }
         return null;
      }

      protected override BarManagerHookResult OnShortcutItemClick(BarItem item, BarShortcut shortcut)
      {
         var i = item as IDropDownShortcutHost; 
         // Only the drop-down shortcut takes this path. The item's ordinary shortcut falls through
         // to the standard handling below.
         if (i != null && i.DropDownShortcut == shortcut)
         {
            // for the first shortcut, we will call a dropdown 
            // like a non-shortcut used Link.DoDropDown
            var e = new ShortcutItemClickEventArgs(item, shortcut);
            _manager.RaiseShortcutItemClick(e);

            // Cancelling returns NotProcessed without opening anything and without raising
            // ShortcutPressed.
            if (e.Cancel)
            {
               return BarManagerHookResult.NotProcessed;
            }

            if (item.Links.Count > 0)
            {
               var ribbon = _manager.GetRibbon();

               // Uses the first link shown on this manager's ribbon. If there is none, nothing
               // opens, but ShortcutPressed is still raised.
               var first = item.Links.Cast<BarItemLink>().FirstOrDefault(l => l.GetRibbon() == ribbon);

               if (first != null)
               {
                  _manager.EnsureShowLink(first);

                  // While the ribbon is minimized, the link used is instead the last link whose
                  // ribbon is hosted in a form.
                  if (ribbon.Minimized)
                  {
                     first = item.Links.Cast<BarItemLink>().Last(l => l.GetRibbon()?.FindForm() != null);
                  }

                  // The link is highlighted and pressed before the drop-down opens.
                  HighlightedLink = first;
                  PressedLink = first;

                  var buttonGalleryLink = first as IDropDownHost;
                  if (buttonGalleryLink != null)
                  {
                     buttonGalleryLink.DoDropDown();
                  }
                  else
                  {
                     PressLinkArrow(first);
                  }
               }
            }

            // ProcessedExit ends shortcut handling for this key press.
            _manager.RaiseShortcutPressed(new ShortcutPressedEventArgs(item, shortcut));

            return BarManagerHookResult.ProcessedExit;
         }

         // for the second shortcut and for the normal flows we are
         // will use the standard behavior.
         if (item == null || !item.Enabled)
         {
            return BarManagerHookResult.NotProcessed;
         }

         var result = base.OnShortcutItemClick(item, shortcut);

         // ShortcutPressed is raised only when the base handler reports Processed or
         // ProcessedExit.
         if (result.In(BarManagerHookResult.Processed, BarManagerHookResult.ProcessedExit))
         {
            _manager.RaiseShortcutPressed(new ShortcutPressedEventArgs(item, shortcut));
         }

         return result;
      }

      /// <summary>
      /// Requires the Ribbon to be an OpRibbon; any other type makes the cast throw.
      /// </summary>
      private OpRibbon GetOpRibbon()
      {
         return (OpRibbon)Ribbon;
      }

      protected override bool CheckActivateBar(bool keyUp, out bool skipOtherManagers)
      {
         // On key down, when system shortcuts are off and the ribbon's keyboard mode is not
         // active, activation is refused and other managers are told to skip. Key up always goes
         // to the base handling.
         if (!keyUp && !RibbonControl.AllowSystemShortcuts && !GetOpRibbon()
             .IsKeyboardActiveAccessor())
         {
            skipOtherManagers = true;
            return false;
         }
         return base.CheckActivateBar(keyUp, out skipOtherManagers);
      }
   }
}
