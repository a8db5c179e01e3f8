namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Values are stored as short. They are persistent codes, so existing numbers must not change.
    /// AKCWW is the number the AKC-WW list names (401); the codes the first commit does not give
    /// follow the highest declaration code the code uses (500) in order, shared with DocumentDeclaration.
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
        INFD = 300,

        /// <summary>
        /// AKC-WW
        /// </summary>
        AKCWW = 401,

        /// <summary>
        /// AKC-WWn
        /// </summary>
        AKCWWn = 501,

        /// <summary>
        /// CUK-1Z
        /// </summary>
        CUK1Z = 502,

        /// <summary>
        /// INF-M
        /// </summary>
        INFM = 503
    }
}
