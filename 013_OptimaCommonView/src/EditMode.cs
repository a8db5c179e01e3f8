namespace Optima.Common.View
{
    /// <summary>
    /// Edit-window mode; Add is the default value.
    /// </summary>
    public enum EditMode
    {
        Add,
        Change,
        Preview,
        // The names 014 Wydruki/KonfiguracjaSzablonuMailView opens its template editor under: adding and changing.
        Insert = Add,
        Edit = Change
    }
}
