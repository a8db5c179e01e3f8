/*
 * Holds four independent boolean flags with plain getters and setters. IsActive reports whether
 * any of them is set, and Clear turns every flag off.
 */
namespace App.ToggleState
{
  internal class ToggleState2
  {
    private bool isHighlighted;
    private bool isSelected;
    private bool relayout;
    private bool reloadData;


    /// <summary>
    /// relayout and reloadData are not assigned here and keep the bool default, so a new instance
    /// starts with all four flags false and IsActive false.
    /// </summary>
    public ToggleState2()
    {
      isHighlighted = false;
      this.isSelected = false;
    }

    public bool IsHighlighted
    {
      get { return isHighlighted; }
      set { isHighlighted = value; }
    }

    public bool IsSelected
    {
      get { return isSelected; }
      set { isSelected = value; }
    }

    public bool Relayout
    {
      get { return relayout; }
      set { relayout = value; }
    }

    public bool ReloadData
    {
      get { return reloadData; }
      set { reloadData = value; }
    }

    /// <summary>
    /// Active when any flag is set; Clear resets them all, so it becomes inactive.
    /// </summary>
    public bool IsActive
    {
      get { return IsSelected || IsHighlighted || Relayout || ReloadData; }
    }

    public void Clear()
    {
      IsHighlighted = false;
      IsSelected = false;
      Relayout = false;
      ReloadData = false;
    }
  }
}
