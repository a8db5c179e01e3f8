namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Values are stored as short. They are persistent codes, so existing numbers must not change.
    /// </summary>
    public enum TypDeklaracji : short
    {
        /// <summary>
        /// Wykaz nabyć unijnych
        /// </summary>
        WNU = 320,

        /// <summary>
        /// Wykaz dostaw towarów
        /// </summary>
        WND = 310,

        /// <summary>
        /// Informacja o dostawach towarów
        /// </summary>
        INFD = 300
    }
}
