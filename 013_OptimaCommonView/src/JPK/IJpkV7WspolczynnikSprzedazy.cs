namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Rozszerzenie JPK_V7M o współczynnik sprzedaży.
  /// </summary>
  public interface IJpkV7WspolczynnikSprzedazy
  {
    /// <summary>
    /// Procent odliczenia VAT od zakupów.
    /// </summary>
    decimal WspolczynnikSprzedazy { get; }

    /// <summary>
    /// Wskaźnik określa, czy procent odliczenia VAT od zakupów jest szacunkowy.
    /// </summary>
    bool WspolczynnikSzacunkowySprzedazy { get; }
  }
}
