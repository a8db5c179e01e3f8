namespace Optima.Common.Logic.AiAgent.Operations.HrAlerts
{
  public enum HrAlertTyp
  {
    /// <summary>
    /// Starts at 1, so zero is not a valid alert type.
    /// </summary>
    KoniecUmowyOPrace = 1,
    KoniecUmowyCywilnoprawnej,
    WygasnieciaUprawnien,
    WaznoscBadan,
    BadaniaKontrolne,
    OrzeczenieNiepelnosprawnosc,
    UtrataPitZero,
    LimitUlgiPitZero,
    DrugiProgPodatkowy,
    WiekEmerytalny,
    ObowiazekZus26Lat,
    PrzejscieNaZasilek,
    KoniecOkresuZasilkowego,
    LimitTrzydziestokrotnosci,
  }
}
