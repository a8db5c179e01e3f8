namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Runs the generation for the given generator and returns whether it succeeded.
  /// </summary>
  public delegate bool GenerateJpkDelegate(IJpkV7Generator _view);

  public interface IJpkV7Generator
  {
    /// <summary>
    /// Id of the generated JPK; DkNID identifies the declaration record.
    /// </summary>
    int JpkId { set; get; }
    
    int DkNID { get; }
    
    /// <summary>
    /// Metoda delegatu wywołującego walidację minimalną jpk_v7. XSD w nowej wersji przyjął zmienne w nazwach znaczników, 
    /// Natomiast przy jpk_v5 do powyższej funkcji realizowana jest uniwersalna metoda
    /// </summary>
    GenerateJpkDelegate OnGenerateJpk { get; set; }
    /// <summary>
    /// Czy dokumenty użyte w JPK mają mieć atrybut MPP = 2.
    /// </summary>
    bool CheckDokumentyJpkV7 { get; set; }

    /// <summary>
    /// Sprawdza czy można generować JPK.
    /// </summary>
    bool MoznaGenerowacJpk { get; }
    /// <summary>
    /// Metoda sprawdza operacje, które mają do wykonania przed generowaniem JPK.
    /// </summary>
    bool DokumentyOK { get; set; }
  }
}
