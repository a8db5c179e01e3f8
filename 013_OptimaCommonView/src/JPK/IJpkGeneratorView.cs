namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Widok konfiguracji generatora JPK.
  /// </summary>
  public interface IJpkGeneratorView : IJpkMode, IJpkDateRange, IJpkV7WspolczynnikSprzedazy, IJpkXmlInfo, IProceduralView, IInitialableView
  {
    /// <summary>
    /// Closes the view from code.
    /// </summary>
    void InvokeClose();

    /// <summary>
    /// Kontrola JPK_V7M.
    /// </summary>
    bool EnabledJpkV7 { get; }
    /// <summary>
    /// Kontrola VAT.
    /// </summary>
    bool EnabledVAT { get; }
    /// <summary>
    /// Kontrola KR.
    /// </summary>
    bool EnabledKR { get; }
    /// <summary>
    /// Kontrola WB.
    /// </summary>
    bool EnabledWB { get; }
    /// <summary>
    /// Kontrola MAG.
    /// </summary>
    bool EnabledMAG { get; }
    /// <summary>
    /// Kontrola FA.
    /// </summary>
    bool EnabledFA { get; }
    /// <summary>
    /// Kontrola PKPIR.
    /// </summary>
    bool EnabledPKPIR { get; }
    /// <summary>
    /// Kontrola EWP.
    /// </summary>
    bool EnabledEWP { get; }
    /// <summary>
    /// Kontrola eksportu do XLSX.
    /// </summary>
    bool EnabledExport2XLSX { get; }
    /// <summary>
    /// Kontrola kodu urzędu.
    /// </summary>
    bool KodUrzeduIsOk { get; }
    /// <summary>
    /// Kod Urzędu Skarbowego.
    /// </summary>
    string KodUrzedu { get; }

    /// <summary>
    /// Informacja, czy generujesz korektę
    /// </summary>
    bool Korekta { get; }

    /// <summary>
    /// Purpose of the submission as an integer code.
    /// </summary>
    int CelZlozenia { get; }

    /// <summary>
    /// Włączenie/wyłączenie zakresu dat.
    /// </summary>
    bool ZakresDat { get; }
    /// <summary>
    /// Sposób ujmowania dat sprzedaży w faktur.
    /// </summary>
    /// <remarks>1 = Data odkejestrowania kasowego; 2 = Data dokumentu; 3 = Data wystawienia.</remarks>
    int FADatySprzedazy { get; }
    /// <summary>
    /// Sposób ujmowania dat zakupu w faktur.
    /// </summary>
    /// <remarks>1 = Data odkejestrowania kasowego; 2 = Data dokumentu; 3 = Data wystawienia.</remarks>
    int FADatyZakupu { get; }

    /// <summary>
    /// Przełącznik zapisów buforowych WB
    /// </summary>
    bool WbTryb { get; }

    /// <summary>
    /// Symbol rachunku dla wyciągu bankowego
    /// </summary>
    string WbRachunekKBSymbol { get; }

    /// <summary>
    /// Przełącznik zapisów buforowych wybudowania księgowości.
    /// </summary>
    bool KrZapisyBuffor { get; }
    /// <summary>
    /// Buffered entries for KPiR and EWP, like KrZapisyBuffor for accounting.
    /// </summary>
    bool PkpirZapisyBuffor { get; }

    bool EwpZapisyBuffor { get; }

    /// <summary>
    /// Otwiera okno konfiguracji
    /// </summary>
    void OpenConfiguration();

    /// <summary>
    /// Wybór ceny sprzedaży ewidencji magazynec
    /// </summary>
    int MagWyborCena { get; }
    /// <summary>
    /// Symbol waluty dla ksiegowosci
    /// </summary>
    string WalutaMA { get; }
    /// <summary>
    /// Symbol waluty dla fakut
    /// </summary>
    string WalutaFA { get; }
    /// <summary>
    /// Magazyn
    /// </summary>
    string Magazyn { get; }
    /// <summary>
    /// Czy zakupowe
    /// </summary>
    bool FakZakupowe { get; }
    /// <summary>
    /// Generowany XML
    /// </summary>
    int DkNId { get; }
  }
}
