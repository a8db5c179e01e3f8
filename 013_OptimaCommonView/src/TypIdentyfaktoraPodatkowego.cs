/*
 * Values start at 1, so the default 0 matches neither NIP nor PESEL.
 */
using Optima.Common.Resources;

namespace Optima.Common.View
{
    /// <summary>
    /// Typ identyfikatora
    /// </summary>
    public enum TypIdentyfaktoraPodatkowego
    {
        [AttributedResourceKey(ResourceId.NIP)]
        NIP = 1,
        [AttributedResourceKey(ResourceId.PESEL)]
        PESEL = 2
    }
}
