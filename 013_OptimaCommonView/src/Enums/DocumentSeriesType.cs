using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
  /// <summary>
  /// Typ definicji dokumentu.
  /// </summary>
  public enum DocumentSeriesType
  {
    /// <summary>
    /// Dokumenty handlowe.
    /// </summary>
    [AttributedResourceKey(ResourceId.Handel)]
    Handel = 1,

    /// <summary>
    /// Dokumenty magazynowe.
    /// </summary>
    [AttributedResourceKey(ResourceId.Magazyn)]
    Magazyn = 2,

    /// <summary>
    /// Miejsce powstania.
    /// </summary>
    [AttributedResourceKey(ResourceId.PlaceOfCreation)]
    Place = 3,

    /// <summary>
    /// Dokumenty kasowo-bankowe.
    /// </summary>
    [AttributedResourceKey(ResourceId.KasaBank)]
    KasaBank = 4,

    /// <summary>
    /// Dokumenty ksiegowe.
    /// </summary>
    [AttributedResourceKey(ResourceId.Ksiegowosc)]
    Ksiegowosc = 5,

    /// <summary>
    /// Dokumenty CRM
    /// </summary>
    [AttributedResourceKey(ResourceId.CRM)]
    CRM = 6,
    /// <summary>
    /// Dokumenty serwisowe.
    /// </summary>
    [AttributedResourceKey(ResourceId.Serwis)]
    Serwis = 7,

    /// <summary>
    /// Dokumenty obiegu.
    /// </summary>
    [AttributedResourceKey(ResourceId.ObiegDokumentow)]
    ObiegDokumentow = 8,

    /// <summary>
    /// Dokumenty wspólne.
    /// </summary>
    [AttributedResourceKey(ResourceId.DokumentyWspolne)]
    DokumentyWspolne = 9,

    /// <summary>
    /// Dokumenty wspólne.
    /// </summary>
    [AttributedResourceKey(ResourceId.CRMwspolne)]
    CRMWspolne = 10,

    /// <summary>
    /// Seria wspólna.
    /// </summary>
    [AttributedResourceKey(ResourceId.Wspolne)]
    Wspolne = 11,

    /// <summary>
    /// Dokumenty srodki trwale.
    /// </summary>
    [AttributedResourceKey(ResourceId.DokumentySrodkow)]
    SrodkiTrwale = 12
  }
}
