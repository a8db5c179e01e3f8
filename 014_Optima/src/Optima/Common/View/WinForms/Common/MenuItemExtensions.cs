/*
 * Adds or inserts a DevExpress menu item, optionally tying its visibility and enabled state to a
 * button. When the button implements IReadOnlySupport, the item is synced once immediately and
 * then again on every VisibleChanged and ReadOnlyChanged event. Otherwise the item is simply
 * added. The optional conditions can only narrow the button's state: a hidden or read-only button
 * hides or disables the item regardless of them.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Common
{
  public static class MenuItemExtensions
  {
    public static void Add(this DXMenuItemCollection collection, DXMenuItem item, BaseButton synchronizeReadOnlyButton)
    {
      // A null button, or one without IReadOnlySupport, gets no syncing and no handlers. The item
      // is added with its current Visible and Enabled values.
      if (synchronizeReadOnlyButton != null && synchronizeReadOnlyButton is IReadOnlySupport)
      {
        SynchronizeVisibility(item, synchronizeReadOnlyButton, null);
        // The handlers are not removed here. Each later change on the button re-applies the state
        // to this same item.
        synchronizeReadOnlyButton.VisibleChanged += (sender, e) =>
          SynchronizeVisibility(item, synchronizeReadOnlyButton, null);

        SynchronizeReadOnly(item, synchronizeReadOnlyButton, null);
        (synchronizeReadOnlyButton as IReadOnlySupport).ReadOnlyChanged += (sender, e) =>
          SynchronizeReadOnly(item, synchronizeReadOnlyButton, null);
      }

      collection.Add(item);
    }
    /// <summary>
    /// Passing null for both conditions makes this overload behave exactly like the one above.
    /// </summary>
    public static void Add(this DXMenuItemCollection collection, DXMenuItem item, BaseButton synchronizeReadOnlyButton,
      bool? visibilityCondition, bool? readOnlyCondition)
    {
      if (synchronizeReadOnlyButton != null && synchronizeReadOnlyButton is IReadOnlySupport)
      {
        SynchronizeVisibility(item, synchronizeReadOnlyButton, visibilityCondition);
        synchronizeReadOnlyButton.VisibleChanged += (sender, e) =>
          SynchronizeVisibility(item, synchronizeReadOnlyButton, visibilityCondition);

        SynchronizeReadOnly(item, synchronizeReadOnlyButton, readOnlyCondition);
        (synchronizeReadOnlyButton as IReadOnlySupport).ReadOnlyChanged += (sender, e) =>
          SynchronizeReadOnly(item, synchronizeReadOnlyButton, readOnlyCondition);
      }

      collection.Add(item);
    }

    /// <summary>
    /// The syncing is the same as in Add, but the item is placed at index through the collection's
    /// own Insert.
    /// </summary>
    public static void Insert(this DXMenuItemCollection collection, int index, DXMenuItem item,
      BaseButton synchronizeReadOnlyButton)
    {
      if (synchronizeReadOnlyButton != null && synchronizeReadOnlyButton is IReadOnlySupport)
      {
        SynchronizeVisibility(item, synchronizeReadOnlyButton, null);
        synchronizeReadOnlyButton.VisibleChanged += (sender, e) =>
          SynchronizeVisibility(item, synchronizeReadOnlyButton, null);

        SynchronizeReadOnly(item, synchronizeReadOnlyButton, null);
        (synchronizeReadOnlyButton as IReadOnlySupport).ReadOnlyChanged += (sender, e) =>
          SynchronizeReadOnly(item, synchronizeReadOnlyButton, null);
      }

      collection.Insert(index, item);
    }
    public static void Insert(this DXMenuItemCollection collection, int index, DXMenuItem item,
      BaseButton synchronizeReadOnlyButton, bool? visibilityCondition, bool? readOnlyCondition)
    {
      if (synchronizeReadOnlyButton != null && synchronizeReadOnlyButton is IReadOnlySupport)
      {
        SynchronizeVisibility(item, synchronizeReadOnlyButton, visibilityCondition);
        synchronizeReadOnlyButton.VisibleChanged += (sender, e) =>
          SynchronizeVisibility(item, synchronizeReadOnlyButton, visibilityCondition);

        SynchronizeReadOnly(item, synchronizeReadOnlyButton, readOnlyCondition);
        (synchronizeReadOnlyButton as IReadOnlySupport).ReadOnlyChanged += (sender, e) =>
          SynchronizeReadOnly(item, synchronizeReadOnlyButton, readOnlyCondition);
      }

      collection.Insert(index, item);
    }

    /// <summary>
    /// The item first takes the button's Visible value, and a non-null condition overrides it only
    /// when the button is visible. For example, a visible button with condition false hides the
    /// item, while a hidden button with condition true still hides it.
    /// </summary>
    private static void SynchronizeVisibility(DXMenuItem item, System.Windows.Forms.Control button, bool? visibilityCondition)
    {
      item.Visible = button.Visible;
      if (!button.Visible)
        return;

      if (visibilityCondition.HasValue)
        item.Visible = visibilityCondition.Value;
    }
    /// <summary>
    /// Enabled is the inverse of the button's ReadOnly. Only when the button is editable does a
    /// non-null readOnlyCondition decide instead; for example, condition true disables the item
    /// while the button stays editable.
    /// </summary>
    private static void SynchronizeReadOnly(DXMenuItem item, BaseButton button, bool? readOnlyCondition)
    {
      item.Enabled = !(button as IReadOnlySupport).ReadOnly;
      if ((button as IReadOnlySupport).ReadOnly)
        return;

      if (readOnlyCondition.HasValue)
        item.Enabled = !readOnlyCondition.Value;
    }
  }
}
