/*
 * Lists individual posting lines from CDN.DekretyKonta, one row per line, each joined to its
 * account, posting element, posting header, open settlement, subject and the categories of the
 * element and the header. The constructors store the numbering mode, the accounting period and the
 * operator before InitFileds registers the columns, because the journal-number expression depends
 * on the numbering mode. InitFileds derives side-dependent columns from DeK_Strona.
 * MandatoryFilter keeps headers with DeN_Typ=2, drops lines whose Wn or Ma account is forbidden
 * for the operator, and optionally limits rows to one period.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class DeNLista2DataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Zero means no period condition in MandatoryFilter. Any other value adds DeN_OObId=value.
    /// </summary>
    protected int okresObrachunkowy = 0;
    /// <summary>
    /// Used in both CDN.KontaZakazy exclusions. The two-argument constructor leaves it at 0, so the
    /// filter then looks for prohibitions with AcZ_OpeId = 0.
    /// </summary>
    protected int operatorId = 0;
    /// <summary>
    /// Read only in InitFileds to pick the NrDzennikaCzastkowego format, so it must be set before
    /// that call.
    /// </summary>
    protected bool numeracjaCiagla = true;

    /// <summary>
    /// The period and operator keep their default of 0, so no period filter is added and the
    /// prohibition check runs for operator 0.
    /// </summary>
    public DeNLista2DataProvider(IDataContext dataContext, bool numeracjaCiagla)
      : base(dataContext)
    {
      this.numeracjaCiagla = numeracjaCiagla;
      InitFileds();
    }

    public DeNLista2DataProvider(IDataContext ADataContext, int AOkresObrachunkowyID, int AOperatorId,
      bool ANumeracjaCiagla)
      : base(ADataContext)
    {
      numeracjaCiagla = ANumeracjaCiagla;
      okresObrachunkowy = AOkresObrachunkowyID;
      operatorId = AOperatorId;
      InitFileds();
    }

    /// <summary>
    /// Registers the key, the plain columns and the SQL expressions. It reads numeracjaCiagla, so
    /// callers set that field first.
    /// </summary>
    protected void InitFileds()
    {
      KeyField = "DeK_DeKId";
      AddFields("DEK_Bufor", "DEK_Strona", "DEK_Kwota", "DEK_Kwotawal", "DEK_Dziid", "DEK_Accid",
        "DEK_Datadok", "ACC_Oobid", "ACC_Numeridx",
        "DEE_Dokument", "DEE_Kategoria", "DEE_Kontown", "DEE_Kontoma",
        "DEE_Denid", "DEN_Nrksiegi", "DEN_Datadok", "DEN_Identksieg",
        "DEN_Dokument", "DEN_Kategoria", "DEN_Dziennik", 
        "DEN_Nrdziennika", "DEN_Storno", "DEN_Bufor", "DeE_DataWys", "DeE_DataOpe",
        "DeE_Waluta", "Pod_Kod", "DEN_Denid", 
        "DEE_Deeid");
      // A book number of 15 gives "15 B" when the header is in the buffer (DeN_Bufor 1) and "15 "
      // otherwise. Only the converted number is trimmed, so the trailing space stays.
      AddExpression("rtrim(convert(char, DeN_Nrksiegi)) + case DeN_Bufor when 1 then ' B' else ' ' end", "NrDziennika");
      if (numeracjaCiagla)
      {
        // With continuous numbering the result is journal symbol, slash, journal number, e.g.
        // "SPR/7".
        AddExpression("rtrim(DeN_Dziennik+'/' + convert(char, DeN_NrDziennika))", "NrDzennikaCzastkowego");
      }
      else
      {
        // Style 111 formats the date as yyyy/mm/dd, and char(7) cuts it to yyyy/mm. The year and
        // month then sit between the symbol and the number.
        AddExpression("rtrim(DeN_Dziennik+'/' + convert(char(7), DeN_DataDok, 111) + '/' + convert(char, DeN_NrDziennika))", "NrDzennikaCzastkowego");
      }
      // Only an element text of length 0 falls back to the header text. SQL Server len ignores
      // trailing spaces, so a text of spaces only also falls back.
      AddExpression("case len(DeE_Dokument) when 0 then DeN_Dokument else DeE_Dokument end", "Dokument");
      // DeK_Strona 1 is treated as the Wn side. Any other value takes the Ma account, and the
      // counter-account below is swapped to match.
      AddExpression("case DeK_Strona when 1 then DeE_KontoWn else DeE_KontoMa end", "Konto");
      AddExpression("case DeK_Strona when 1 then DeE_KontoMa else DeE_KontoWn end", "KontoPrzeciwstawne");
      // The four amount columns split the same amount by side, so each row fills either the Wn
      // pair or the Ma pair and leaves the other NULL.
      AddExpression("case DeK_Strona when 1 then DeK_Kwota else NULL end", "KwotaWn");
      AddExpression("case DeK_Strona when 1 then NULL else DeK_Kwota end", "KwotaMa");
      AddExpression("case DeK_Strona when 1 then DeK_KwotaWal else NULL end", "KwotaWalWn");
      AddExpression("case DeK_Strona when 1 then NULL else DeK_KwotaWal end", "KwotaWalMa");
      AddExpression("case len(DeE_Kategoria) when 0 then DeN_Kategoria else DeE_Kategoria end", "Opis");
      // Uses the element's category code when its category join found a row, otherwise the
      // header's category code.
      AddExpression("case when KatE.kat_KodSzczegol Is Not Null then KatE.kat_KodSzczegol else KatN.kat_KodSzczegol end", "Kategoria");
      AddExpression("rtrim(Pod_Nazwa1 +' '+ Pod_Nazwa2 +' '+ Pod_Nazwa3)", "Pod_Nazwa");
      // A DeE_Rozrachunki of 0 or NULL gives 'NP'. A value of 1 gives 'R' when no open settlement
      // row was joined, 'N' when the joined settlement's sum is 0.00, and 'C' otherwise. Any other
      // value yields NULL.
      AddExpression("case IsNull(DeE_Rozrachunki, 0) when 0 then 'NP' when 1 then case when IsNUll(KRo_KRoID, 0) = 0 then 'R' else case when KRo_SumRozliczen=0.00 then 'N' else 'C' end end end", "Rozrachunek");
    }

    /// <summary>
    /// Every join is LEFT OUTER. Rows without a header still vanish, because MandatoryFilter
    /// requires DeN_Typ=2. The settlement join only picks type 1 rows with no RozliczenieID.
    /// </summary>
    protected override string From
    {
      get
      {
        return "CDN.DekretyKonta A " +
          " LEFT OUTER JOIN CDN.Konta B ON B.ACC_Accid = A.DEK_Accid" +
          " LEFT OUTER JOIN CDN.DekretyElem C ON C.DEE_Deeid = A.DEK_Deeid" +
          " LEFT OUTER JOIN CDN.DekretyNag D ON D.DEN_Denid = C.DEE_Denid" +
          " LEFT OUTER JOIN cdn.KsiRozrachunki E on (E.KRo_Typ = 1 and E.KRo_RozliczenieID is NULL and C.DeE_DeEID = E.KRo_DeEID)" +
          " LEFT OUTER join CDN.PodmiotyView F on (C.DeE_SlownikId = F.Pod_PodID and C.DeE_SlownikTyp = F.Pod_PodmiotTyp) " +
          " LEFT OUTER JOIN cdn.kategorie KatE on (KatE.Kat_KatId = DeE_KatId)" +
          " LEFT OUTER JOIN cdn.kategorie KatN on (KatN.Kat_KatId = DeN_KatId)";
      }
    }

    /// <summary>
    /// With operator 5 and period 3 this produces "DeN_Typ=2 and not exists (… AcZ_AccId =
    /// DeE_AccWnId and AcZ_OpeId = 5) and not exists (… DeE_AccMaId …) and DeN_OObId=3".
    /// </summary>
    protected override string MandatoryFilter
    {
      get
      {
        return "DeN_Typ=2" +
          string.Format(" and not exists (select * from cdn.KontaZakazy where AcZ_AccId = DeE_AccWnId and AcZ_OpeId = {0})",
          operatorId) +
          string.Format(" and not exists (select * from cdn.KontaZakazy where AcZ_AccId = DeE_AccMaId and AcZ_OpeId = {0})",
          operatorId) +
          (okresObrachunkowy != 0 ? " and DeN_OObId=" + okresObrachunkowy.ToString() : "");
      }
    }

    /// <summary>
    /// Adds columns that must be fetched even when the visible column set omits them, including the
    /// derived Dokument, Opis, Kategoria, KwotaWn and KwotaMa. AddIfNotContains keeps the list free
    /// of duplicates.
    /// </summary>
    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("DEN_Dokument");
      fields.AddIfNotContains("DEE_Denid");
      fields.AddIfNotContains("DEK_Bufor");
      fields.AddIfNotContains("DEK_Accid");
      fields.AddIfNotContains("DEN_Storno");
      fields.AddIfNotContains("DEN_Denid");
      fields.AddIfNotContains("DEN_Nrksiegi");
      fields.AddIfNotContains("DEN_Bufor");
      fields.AddIfNotContains("DEN_Datadok");
      fields.AddIfNotContains("DeN_Dziennik");
      fields.AddIfNotContains("DEE_Deeid");
      fields.AddIfNotContains("Dokument");
      fields.AddIfNotContains("Opis");
      fields.AddIfNotContains("Kategoria");
      fields.AddIfNotContains("DEN_Nrksiegi");
      fields.AddIfNotContains("KwotaWn");
      fields.AddIfNotContains("KwotaMa");
    }
  }
}
