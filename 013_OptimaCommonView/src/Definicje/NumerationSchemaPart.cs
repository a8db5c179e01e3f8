using Optima.Common.Resources;

namespace Optima.Common.View.Definicje
{
  /// <summary>
  /// Typ rozpoznanego zaimka.
  /// </summary>
  public enum NumerationSchemaPart
  {
    /// <summary>
    /// Nie można rozpoznać zaimka.
    /// </summary>
    [AttributedResourceKey(ResourceId.nieznaleziony)]
    Nieznaleziony = -1,

    /// <summary>
    /// Zaimek brak.
    /// </summary>
    [AttributedResourceKey(ResourceId.brak)]
    Brak = 0,

    /// <summary>
    /// Zaimek symbol.
    /// </summary>
    [AttributedResourceKey(ResourceId.symbolSerii)]
    Symbol = 1,

    /// <summary>
    /// Zaimek rejestr.
    /// </summary>
    [AttributedResourceKey(ResourceId.symbolRejestru)]
    Rejestr = 2,

    /// <summary>
    /// Zaimek numer z zerami.
    /// </summary>
    [AttributedResourceKey(ResourceId.numerNZerami)]
    NumerZZerami = 3,

    /// <summary>
    /// Zaimek numer bez zer.
    /// </summary>
    [AttributedResourceKey(ResourceId.numerBZerami)]
    NumerBezZer = 4,

    /// <summary>
    /// Zaimek numer miesiąca.
    /// </summary>
    [AttributedResourceKey(ResourceId.numerMiesiaca)]
    Mieciac = 5,

    /// <summary>
    /// Zaimek rok kalendarzowy.
    /// </summary>
    [AttributedResourceKey(ResourceId.rokKal)]
    RokKal = 6,

    /// <summary>
    /// Zaimek rok obrotowy.
    /// </summary>
    [AttributedResourceKey(ResourceId.rokObr)]
    RokObr = 7,

    /// <summary>
    /// Zaimek Magazyn.
    /// </summary>
    [AttributedResourceKey(ResourceId.symbolMagazynu)]
    Magazyn = 8,

    /// <summary>
    /// Zaimek Katalog magazynu.
    /// </summary>
    [AttributedResourceKey(ResourceId.katalogMagazynu)]
    Katalog = 9,

    /// <summary>
    /// Zaimek Akronim pracownika.
    /// </summary>
    [AttributedResourceKey(ResourceId.symbolPracownika)]
    AkronimPrac = 10,

    /// <summary>
    /// Zaimek cześć elektroniczna teczki.
    /// </summary>
    [AttributedResourceKey(ResourceId.czescElektroniczna)]
    CzescETeczki = 11
  }
}
