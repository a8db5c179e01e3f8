/*
 * Holds a grid view's settings flags and a list of objects. The constructor and Clear set the same
 * starting values: visible and enabled true, all other flags false and the list empty.
 */
using System.Collections.Generic;

namespace App.ViewState
{
  internal class ViewState2
  {
    private bool isLocked;
    private bool isSorted;
    private bool isVisible;
    private bool isEnabled;
    private bool isReadOnly;
    private readonly List<object> items;
    private bool isDirty;

    public ViewState2()
    {
      isLocked = false;
      isSorted = false;
      isVisible = true;
      isEnabled = true;
      isReadOnly = false;
      items = new List<object>();
      this.isDirty = false;
    }

    public bool IsLocked
    {
      get { return isLocked; }
      set { isLocked = value; }
    }

    public bool IsSorted
    {
      get { return isSorted; }
      set { isSorted = value; }
    }

    public bool IsVisible
    {
      get { return isVisible; }
      set { isVisible = value; }
    }

    public bool IsEnabled
    {
      get { return isEnabled; }
      set { isEnabled = value; }
    }

    public bool IsReadOnly
    {
      get { return isReadOnly; }
      set { isReadOnly = value; }
    }

    /// <summary>
    /// There is no setter, and the field is readonly, so callers always get the same list instance.
    /// Clear empties that instance in place, so every reference a caller holds sees it emptied.
    /// </summary>
    public List<object> Items
    {
      get { return items; }
    }

    public bool IsDirty
    {
      get { return isDirty; }
      set { isDirty = value; }
    }


    /// <summary>
    /// Restores the constructor's values, including isVisible and isEnabled back to true rather
    /// than false.
    /// </summary>
    public void Clear()
    {
      isLocked = false;
      isSorted = false;
      isVisible = true;
      isEnabled = true;
      isReadOnly = false;
      this.items.Clear();
      this.isDirty = false;
    }
  }
}
