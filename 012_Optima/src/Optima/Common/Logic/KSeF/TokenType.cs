namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// The values start at 1 and are explicit, so stored numbers stay valid if members are
    /// reordered. Do not renumber them.
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// Access token
        /// </summary>
        Access = 1,
        /// <summary>
        /// Refresh token
        /// </summary>
        Refresh = 2,
        /// <summary>
        /// Token authorizacyjny KSeF
        /// </summary>
        KSeFToken = 3
    }
}
