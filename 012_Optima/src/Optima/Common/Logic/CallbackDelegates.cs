using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic
{

    /// <summary>
    /// Metoda tworząca popup na listę słownikową (LOO).
    /// </summary>
    /// <param name="autorName">Nazwa Autora.</param>
    /// <param name="productName">Nazwa Programu.</param>
    /// <param name="legacyName">Nazwa Legacy.</param>
    /// <returns>CallLookupList.</returns>
    public delegate CallLookupList CallLookupListCreator(string autorName, string productName, string legacyName);

    /// <summary>
    /// Metoda tworząca popup na widok (LWO).
    /// </summary>
    /// <param name="autorName">Nazwa Autora.</param>
    /// <param name="productName">Nazwa Programu.</param>
    /// <param name="legacyName">Nazwa Legacy.</param>
    /// <returns>CallView.</returns>
    public delegate CallView CallViewCreator(string autorName, string productName, string legacyName);
}
