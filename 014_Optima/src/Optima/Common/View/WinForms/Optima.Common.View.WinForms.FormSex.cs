namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Grammatical gender used to pick labels; None means it has not been set.
    /// </summary>
    public enum FormSex
    {
        /// <summary>
        /// Nie ustawiona.
        /// </summary>
        None,

        /// <summary>
        /// Mężczyzna.
        /// </summary>
        Male,

        /// <summary>
        /// Kobieta.
        /// </summary>
        Female,

        /// <summary>
        /// Etykieta neutralna.
        /// </summary>
        Neutral
    }
}
