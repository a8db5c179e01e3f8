using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
    /// <summary>
    /// Typ księgowosci firmy.
    /// </summary>
    public enum AccountancyType
    {
        /// <summary>
        /// Kowsięga ryczałtowa.
        /// </summary>
        [AttributedResourceKey(ResourceId.ryczaltowa)]
        Ryczaltowa = 1,

        /// <summary>
        /// Kowsięga KPiR.
        /// </summary>
        [AttributedResourceKey(ResourceId.KPiR)]
        KPiR = 2,

        /// <summary>
        /// Kowsięga kontowa.
        /// </summary>
        [AttributedResourceKey(ResourceId.kontowa)]
        Kontowa = 3
    }
}
