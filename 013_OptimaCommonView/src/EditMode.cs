namespace Optima.Common.View
{
    /// <summary>
    /// Edit-window mode; Add is the default value.
    /// </summary>
    public enum EditMode
    {
        Add,
        Change,
        Preview
    }
}
