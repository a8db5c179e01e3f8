namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Context ids of the analysis panel's procedure (ProcedureId.AnalizyPanelAnalizy), the names PanelAnalizView
    /// checks licences by. The catalogue is not in this build, so no entry carries these values: PobierzNazweKontekstu
    /// finds no name and each context stays hidden unless full-analysis mode is on.
    /// </summary>
    public enum Kontekst
    {
        RejestrVAT = -1001,
        RejestrSprzedazy = -1002,
        Sprzedaz = -1003,
        Rozrachunki = -1004,
        Kasa = -1005,
        Bank = -1006,
        Magazyn = -1007,
        Ksiegowosc = -1008,
        Bilans = -1009
    }
}
