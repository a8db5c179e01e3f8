namespace Optima.Common.Logic.Enums
{
    /// <summary>
    /// Określa status konta przy aktualizacji stanowiska i wydziałów w dostępnych kontach. 
    /// </summary>
    public enum AccountState
    {
        /// <summary>
        /// Konto nieaktywne.
        /// </summary>
        InActive,

        /// <summary>
        /// Konto bez stanowiska i wydziału.
        /// </summary>
        WithoutDepartment,

        /// <summary>
        /// Konto ze stanowiskiem lub wydziałem.
        /// </summary>
        WithDepartment,

        /// <summary>
        /// Inne. Chodzi o CDN_Operator.
        /// </summary>
        Other
    }
}
