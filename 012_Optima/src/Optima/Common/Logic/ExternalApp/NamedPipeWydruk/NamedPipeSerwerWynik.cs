/*
 * Int result codes for a named pipe server; OK is 0, so an unset result reads as OK.
 */
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp.NamedPipeWydruk
{
    [DoNotObfuscate]
    public enum NamedPipeSerwerWynik : int
    {
        OK = 0,
        NieokreslonyBlad = 1,
        BrakPakietuLogowania = 2,
        PakietLogowaniaNieprawidlowy = 3,
        NieUdaloSieZalogowac = 4,
        NiewlasciwyPakiet = 5
    }
}
