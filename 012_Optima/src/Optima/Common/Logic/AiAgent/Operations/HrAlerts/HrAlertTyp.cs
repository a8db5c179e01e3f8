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
    // Reserved range (README): the kinds HrAlertTypExtensions.Agent() names as range ends and no file
    // numbers; no stored alert carries them, so the health, tax and ZUS ranges match nothing.
    ZmarnowaneBadania = -1001,
    ZaleglePrzerwyMinutowe = -1002,
    ZmianaKwotyDlugu = -1003,
    UrodzeniePoSmierci = -1004,
    BrakCel = -1005,
  }
}
