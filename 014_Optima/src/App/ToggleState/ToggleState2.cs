namespace App.ToggleState
{
  internal class ToggleState2
  {
    private bool isHighlighted;
    private bool isSelected;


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

    /// <summary>
    /// Active when either flag is set; Clear resets both, so it becomes inactive.
    /// </summary>
    public bool IsActive
    {
      get { return IsSelected || IsHighlighted; }
    }

    public void Clear()
    {
      IsHighlighted = false;
      IsSelected = false;
    }
  }
}
