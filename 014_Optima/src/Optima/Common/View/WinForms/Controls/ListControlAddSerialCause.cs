namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Kontrolka odpowiedzialna za wystąpienie operacji dodawania do serii.
    /// </summary>
    public enum ListControlAddSerialCause
    {
        /// <summary>
        /// Starts at 1 like the other cause enums, so 0 means the cause was not set.
        /// </summary>
        MenuItem = 1,
        InsertAltKey = 2
    }
}
