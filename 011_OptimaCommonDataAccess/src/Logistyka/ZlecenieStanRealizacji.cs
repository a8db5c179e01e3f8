namespace Optima.Common.DataAccess.Logistyka
{
    /// <summary>
    /// Stan realizacji zlecenia usługowego.
    /// </summary>
    public static class ZlecenieStanRealizacji
    {
        /// <summary>
        /// Stan realizacji zlecenia usługowego.
        /// </summary>
        public enum Stan
        {
            /// <summary>
            /// Przyjęte.
            /// </summary>
            Przyjete = 0,

            /// <summary>
            /// W realizacji.
            /// </summary>
            WRealizacji = 1,

            /// <summary>
            /// Wykonane.
            /// </summary>
            Zrealizowane = 2
        }
    }
}
