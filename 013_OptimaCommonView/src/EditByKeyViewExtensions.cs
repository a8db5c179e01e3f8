/*
 * Loads the item for an edit-by-key view through an OptimaComLoader and writes the loaded item and
 * collection back into the view.
 */
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;

namespace Optima.Common.View
{
  public static class EditByKeyViewExtensions
  {
    public static object GetCollectionItem(this IEditByKeyView view, string collectionId, string keyField)
    {
      IEditCollectionItemView collItemView = view as IEditCollectionItemView;

      if (collItemView != null)
      {
        // The session is created lazily and stored on the view, so later calls reuse it.
        if (collItemView.Session == null)
          collItemView.Session = Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.CreateSession();
        var loader = new OptimaComLoader(collItemView.Session, collItemView.Collection, collectionId, collItemView.Item, keyField, view.ItemKey,
          collItemView.Clone && !collItemView.CloneHandled);
        collItemView.Item = loader.CurrentItem;
        collItemView.Collection = loader.Collection;
        if (collItemView.Clone)
          collItemView.CloneHandled = true;
        return collItemView.Item;
      }
      // Views that are not IEditCollectionItemView get null.
      return null;
    }
  }
}
