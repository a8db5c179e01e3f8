namespace Optima.Common.View.Enums
{
  /// <summary>
  /// Typ określający z jakimi kontami ma być prezentowana lista.
  /// </summary>
  public enum ListaKontRodzaj
  {
    /// <summary>
    /// Wszystkie rodzaje kont.
    /// </summary>
    All = 0,
    /// <summary>
    /// Konta bilansowe.
    /// </summary>
    Bilansowe = 1,
    /// <summary>
    /// Konta wynikowe.
    /// </summary>
    Wynikowe = 2,
    /// <summary>
    /// Konta bilansowe i wynikowe.
    /// </summary>
    BilansoweWynikowe = 3,
    /// <summary>
    /// Konta pozabilansowe.
    /// </summary>
    Pozabilansowe = 4,
    /// <summary>
    /// Konta rozrachunkowe.
    /// </summary>
    Rozrachunkowe = 5
  }
}
