namespace Optima.Common.View
{
  public enum IWDStatusZamkniecieMiesiaca
  {
    /// <summary>
    /// Values are stored as 0 and 1, so they must not be renumbered.
    /// </summary>
    Otwarty = 0,
    Zamkniety = 1,
    // The name 014 WymianaDanychIWDStatusMiesiaca gives the closed month (its status list's index 1, zamknMies).
    Zaksiegowany = Zamkniety
  }
}
