/*
 * Builds the SQL text that selects and counts the source documents to be booked, for one document
 * type given to the constructor. The constructor picks table, key column, ordering, class
 * identifier and display name per type, then calls BuildSql to join the given source IDs into an
 * IN list. Filter pieces are chained onto "WHERE 1=1" through AddCondition, AdditionalFiltr and,
 * for fixed-asset history, AddPreDekretPhazeForTrwale. All values are fixed once the constructor
 * returns and are read back through the read-only properties.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Optima.Common.View.Common;

namespace Optima.Common.View.Presenters.Lookups
{
  public class ParametryKsiegowania
  {
    /// <summary>
    /// Source document IDs as passed in; BuildSql writes each one's ToString() into the query, so
    /// the array must not be null, because Count() throws on null.
    /// </summary>
    private Object[] identifiers; 
    [Localizable(false)]
    private string fieldsString;
    [Localizable(false)]
    private string filterFrom;
    [Localizable(false)]
    private string filterOrder;
    [Localizable(false)]
    private string fieldId;
    [Localizable(false)]
    private string clsId;
    private string _TypDokumentu;
    [Localizable(false)]
    private string tablePrefix;
    private int podTypDokumentu;
    private bool standAloneObject;
    private string sql;
    private string sqlIn;
    private int _ZadekretowaneTyp;
    private int _NiezadekretowaneTyp;
    private BookKeepingOperationType operationType;
    private bool ksiegowanieDeklaracjiJpk;
    public ParametryKsiegowania(BookKeepingOperationType AOperationType, int AZadekretowaneTyp, int ANiezadekretowaneTyp, Object[] ASourceDocumentsID, TypyDokumentowKsiegowanych.Typ ATypDokumenu, int APodTypDokumentu, string AFiltrSQL)
    {
      // Every string starts as "", so a Typ value with no case below leaves empty strings instead
      // of nulls, and BuildSql then yields only the bare ID list.
      fieldsString = "";
      filterFrom = "";
      filterOrder = "";
      fieldId = "";
      clsId = "";
      _TypDokumentu = "";
      tablePrefix = "";
      sql = "";
      sqlIn = "";

      operationType = AOperationType;
      _ZadekretowaneTyp = AZadekretowaneTyp;
      _NiezadekretowaneTyp = ANiezadekretowaneTyp;
      identifiers = ASourceDocumentsID;
      podTypDokumentu = APodTypDokumentu;
      // A null filter is treated as no filter, so the IsNullOrEmpty checks in the cases below and
      // AddCondition give the same result for null and "".
      if (AFiltrSQL == null)
      {
        AFiltrSQL = "";
      }
      switch (ATypDokumenu)
      {
        case TypyDokumentowKsiegowanych.Typ.Delegacje:
          clsId = "CDN.Delegacje";
          // Each query starts with "where 1=1" so every appended piece can begin with "and"
          // whether or not anything precedes it.
          fieldsString = "select count (DLN_DLNID) from CDN.DlgNag where 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "select DLN_DLNID from CDN.DlgNag where 1=1" + AdditionalFiltr() + " and DLN_DLNID IN(";
          filterOrder = ") ORDER BY DLN_DataDok";
          fieldId = "DLN_DLNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_DELEGACJE;
          tablePrefix = "DLN";
          break;
        case TypyDokumentowKsiegowanych.Typ.Kompensata:
          clsId = "CDN.Kompensaty";
          fieldsString = "select count (KPN_KPNID) from CDN.KompensatyNag where 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "select KPN_KPNID from CDN.KompensatyNag where 1=1" + AdditionalFiltr() + " and KPN_KPNID IN(";
          filterOrder = ") ORDER BY KPN_DataDok";
          fieldId = "KPN_KPNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_KOMPENSATY;
          tablePrefix = "KPN";
          break;
        case TypyDokumentowKsiegowanych.Typ.VatNag:
          clsId = "CDN.RejestryVAT";
          fieldsString = "SELECT COUNT(VaN_VaNID) FROM CDN.VatNag WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT VaN_VaNID FROM CDN.VatNag WHERE 1=1" + AdditionalFiltr() + " and VaN_VaNID IN(";
          filterOrder = ") ORDER BY VaN_Typ,VaN_Rejestr,VaN_DataZap,VaN_VaNID";
          fieldId = "VaN_VanID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_REJESTR_VAT;
          tablePrefix = "VaN";
          break;
        case TypyDokumentowKsiegowanych.Typ.EwidDodatkowa:
          clsId = "CDN.EwidencjeDodatkowe";
          fieldsString = "SELECT COUNT(EDN_EdNID) FROM CDN.EwidDodNag WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT EDN_EdNID FROM CDN.EwidDodNag WHERE 1=1" + AdditionalFiltr() + " and EDN_EdNID IN(";
          filterOrder = ") ORDER BY EDN_Typ,EDN_Rejestr,EDN_DataDok,EDN_EDNID";
          fieldId = "EDN_EdNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_EWIDENCJA_DODATKOWA;
          tablePrefix = "EDN";
          break;
        case TypyDokumentowKsiegowanych.Typ.TraNag:
          clsId = "CDN.DokumentyHaMag";
          fieldsString = "SELECT COUNT(TrN_TrNID) FROM CDN.TraNag LEFT OUTER JOIN CDN.Magazyny ON TrN_MagZrdId=Mag_MagId LEFT OUTER JOIN CDN.Kategorie ON TrN_KatID=Kat_KatID WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT TrN_TrNID FROM CDN.TraNag WHERE 1=1" + AdditionalFiltr() + " and TrN_TrNID IN(";
          filterOrder = ") ORDER BY TrN_TypDokumentu,TrN_DataDok,TrN_NumerString,TrN_NumerNr";
          fieldId = "TrN_TrNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_DOKUMENT_HANDLOWO_MAGAZYNOWY;
          tablePrefix = "TrN";
          break;
        case TypyDokumentowKsiegowanych.Typ.BnkRozKwoty:
          clsId = "CDN.RozliczeniaKB";
          fieldsString = "SELECT COUNT(Brk_BrkID) FROM CDN.BnkRozKwoty A JOIN CDN.BnkRozKwotyView B ON A.Brk_BrkID=B.BRKV_BRKId WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT Brk_BrkID FROM CDN.BnkRozKwoty WHERE 1=1" + AdditionalFiltr() + " and Brk_BrkID IN (";
          filterOrder = ")";
          fieldId = "Brk_BrkID";
          // podTypDokumentu 2 selects the ROZLICZENIE resource; any other value selects the
          // ROZNICA_KURSOWA one. The queries are the same either way.
          if (podTypDokumentu == 2)
            _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_ROZLICZENIE;
          else
            _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_ROZNICA_KURSOWA;

          tablePrefix = "BrK";
          break;
        case TypyDokumentowKsiegowanych.Typ.BnkRozKwotyMW:
          clsId = "CDN.RozliczeniaMW";
          fieldsString = "SELECT COUNT(BRKMW_BRKMWID) FROM CDN.BnkRozKwotyMW A WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "select BRKMW_BRKMWID from CDN.BnkRozKwotyMW WHERE 1=1" + AdditionalFiltr() + " and BRKMW_BRKMWID IN (";
          filterOrder = ")";
          fieldId = "BRKMW_BRKMWID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_ROZNICA_KURSOWA_MW;
          tablePrefix = "BRKMW";
          break;
        case TypyDokumentowKsiegowanych.Typ.NagNotaOdsetkowaKH:
          clsId = "CDN.DokumentyKSI";
          fieldsString = "SELECT COUNT(KDN_KDNID) FROM CDN.KsiDokNag A WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "select KDN_KDNID from CDN.KsiDokNag WHERE 1=1" + AdditionalFiltr() + " and KDN_KDNID IN (";
          filterOrder = ") order by KDN_DataDok";
          fieldId = "KDN_KDNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_NOTY_ODSETKOWE_KH;
          tablePrefix = "KDN";
          break;
        case TypyDokumentowKsiegowanych.Typ.NotaOdsetkowa:
          clsId = "CDN.NotyOdsetkowe";
          // The PodmiotyView join is added only when a filter is given, since that filter is
          // applied to the joined rows. Without a filter, the count reads CDN.NotyOdsNag alone.
          if (!string.IsNullOrEmpty(AFiltrSQL))
            fieldsString = "SELECT COUNT(NON_NONID) FROM CDN.NotyOdsNag JOIN CDN.PodmiotyView ON NON_PodmiotTyp = Pod_PodmiotTyp AND NON_PodmiotID = Pod_PodID WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          else
            fieldsString = "SELECT COUNT(NON_NONID) FROM CDN.NotyOdsNag WHERE 1=1" + AdditionalFiltr();
          filterFrom = "SELECT NON_NoNID FROM CDN.NotyOdsNag WHERE 1=1" + AdditionalFiltr() + " and NON_NoNID IN(";
          filterOrder = ") ORDER BY NON_NumerPelny";
          fieldId = "NON_NoNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_NOTA_ODSETKOWA;
          tablePrefix = "NON";
          break;
        case TypyDokumentowKsiegowanych.Typ.DeklNag:
          clsId = "CDNDeklaracje.Deklaracje";
          // The declaration count never applies the caller's filter; here a non-empty filter only
          // switches the ID query below to the JPK file table.
          fieldsString = "SELECT COUNT(DkN_DkNID) FROM CDN.DeklNag WHERE 1=1" + AdditionalFiltr();
          filterFrom = "SELECT DkN_DkNID FROM CDN.DeklNag WHERE 1=1" + AdditionalFiltr() + " and DkN_DkNID IN(";
          filterOrder = ") ORDER BY DkN_TypDeklar,DkN_RokMiesiac,DkN_Data,DkN_Numer,DkN_PraID,DkN_ParentId";
          if (!string.IsNullOrEmpty(AFiltrSQL))
          {
            // With a filter, the given IDs are matched against JPK_JPKID rather than DkN_DkNID,
            // and IsNull maps a JPK file with no joined declaration to 0. fieldId stays DkN_DkNID.
            filterFrom = "SELECT IsNull(DkN_DkNID, 0) DkN_DkNId FROM CDN.PlikiJPK left outer join CDN.DeklNag on (DkN_DkNID = JPK_DkNID) WHERE 1=1" + AdditionalFiltr() + " and JPK_JPKID IN(";
            // Set through the property, which only stores the flag; Sql is built afterwards by
            // BuildSql and does not read it.
            KsiegowanieDeklaracjiJpk = true;
          }
          fieldId = "DkN_DkNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_DEKLARACJA;
          tablePrefix = "DkN";
          break;
        case TypyDokumentowKsiegowanych.Typ.ListyPlac:
          clsId = "CDNWyplaty.ListyPlac";
          if (!string.IsNullOrEmpty(AFiltrSQL))
            fieldsString = "SELECT COUNT(LPL_LpLID) FROM CDN.ListyPlac WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          else
            fieldsString = "SELECT COUNT(LPL_LpLID) FROM CDN.ListyPlac WHERE 1=1" + AdditionalFiltr();
          filterFrom = "SELECT LPL_LpLID FROM CDN.ListyPlac WHERE 1=1" + AdditionalFiltr() + " and LPL_LpLID IN(";
          filterOrder = ") ORDER BY LPL_NumerPelny,LPL_LplId";
          fieldId = "LPL_LpLID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_LISTA_PLAC;
          tablePrefix = "LPL";
          break;
        case TypyDokumentowKsiegowanych.Typ.BnkRaporty:
          clsId = "CDN.RaportyKB";
          fieldsString = "SELECT COUNT(BRp_BRpID) FROM CDN.BnkRaporty WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT BRp_BRpID FROM CDN.BnkRaporty WHERE 1=1" + AdditionalFiltr() + " and BRp_BRpID IN(";
          filterOrder = ") ORDER BY BRp_DataDok";
          fieldId = "BRp_BRpID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_RAPORT_KASOWY_BANKOWY;
          tablePrefix = "BRP";
          break;
        case TypyDokumentowKsiegowanych.Typ.PonaglenieZaplaty:
          clsId = "CDN.DokumentyKK";
          fieldsString = "SELECT COUNT(BDN_BDNID) FROM CDN.BnkDokNag WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
          filterFrom = "SELECT BDN_BDNID FROM CDN.BnkDokNag WHERE 1=1" + AdditionalFiltr() + " and BDN_BDNID IN(";
          filterOrder = ") ORDER BY BDN_DataDok";
          fieldId = "BDN_BDNID";
          _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_PONAGLENIE_ZAPLATY;
          tablePrefix = "BDN";
          break;
        case TypyDokumentowKsiegowanych.Typ.TrwaleHist:

          // Fixed-asset history has three setups: booking with a pre-posting flag of 2 counts only
          // entries where _PreDekId is set or unset and selects only entries without a posting
          // (Srh_DekID IS Null); every other booking setup, and every other operation type, use
          // the plain document list.
          if (operationType == BookKeepingOperationType.BookKeeping)
          {
            if (_NiezadekretowaneTyp == 2 || _ZadekretowaneTyp == 2)
            {
              clsId = "CDN.Amortyzacja";
              // tablePrefix must be set before AddPreDekretPhazeForTrwale runs on the next line,
              // because that method builds its column name from it.
              tablePrefix = "SrH";
              fieldsString = "SELECT COUNT(Srh_SrhID) FROM CDN.TrwaleHist WHERE 1=1" + AddPreDekretPhazeForTrwale() + AddCondition("and", AFiltrSQL);
              filterFrom = "SELECT Srh_SrhID FROM CDN.TrwaleHist Where 1=1" + AddPreDekretPhazeForTrwale() + " and Srh_DekID IS Null AND Srh_SrhID IN (";
              filterOrder = ")";
              fieldId = "Srh_SrhID";
              _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_SRODEK_TRWALY;
              // This is the only branch that sets standAloneObject; every other type leaves it
              // false.
              standAloneObject = true;
            }
            else
            {
              clsId = "CDN.DokumentyST";
              tablePrefix = "SrH";
              fieldsString = "SELECT COUNT(SrH_SrHID) FROM CDN.TrwaleHist WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
              filterFrom = "SELECT SrH_SrHID FROM CDN.TrwaleHist WHERE 1=1" + AdditionalFiltr() + " and SrH_SrHID IN(";
              filterOrder = ")";
              fieldId = "SrH_SrHID";
              _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_SRODEK_TRWALY;
            }
          }
          else
          {
            clsId = "CDN.DokumentyST";
            tablePrefix = "SrH";
            fieldsString = "SELECT COUNT(SrH_SrHID) FROM CDN.TrwaleHist WHERE 1=1" + AdditionalFiltr() + AddCondition("and", AFiltrSQL);
            filterFrom = "SELECT SrH_SrHID FROM CDN.TrwaleHist WHERE 1=1" + AdditionalFiltr() + " and SrH_SrHID IN(";
            filterOrder = ")";
            fieldId = "SrH_SrHID";
            _TypDokumentu = Optima.Common.View.Properties.Resources.ParametryKsiegowania_TYP_SRODEK_TRWALY;
          }
          break;
      }
      // Runs last because it reads filterFrom and filterOrder, which the switch has just set.
      BuildSql();
    }
    /// <summary>
    /// Returns the pre-posting condition for fixed-asset history. _ZadekretowaneTyp is checked
    /// first, so when both values are 2, "SrH_PreDekId is not NULL" wins over "is NULL". With
    /// neither value at 2 it returns "", which adds nothing.
    /// </summary>
    public string AddPreDekretPhazeForTrwale()
    {
      if (_ZadekretowaneTyp == 2)
        return AddCondition("and", tablePrefix + "_PreDekId is not NULL");
      else if (_NiezadekretowaneTyp == 2)
        return AddCondition("and", tablePrefix + "_PreDekId is NULL");

      return "";
    }
    /// <summary>
    /// Returns an empty string, so every "+ AdditionalFiltr()" above adds nothing to the queries.
    /// </summary>
    string AdditionalFiltr()
    {
      return "";
    }
    [Localizable(false)]
    private string AddCondition(string a, string b)
    {
      if (string.IsNullOrEmpty(b))
        return "";
      return " " + a + " " + b;
    }
    /// <summary>
    /// Joins the IDs into two strings: sql wraps them between filterFrom and filterOrder, and sqlIn
    /// holds the bare list. E.g. IDs {5, 7, 9} for Delegacje give "...and DLN_DLNID IN(5,7,9) ORDER
    /// BY DLN_DataDok" and "5,7,9".
    /// </summary>
    private void BuildSql()
    {
      // Both strings are reset first, since sqlIn is only appended to in the loop below.
      sql = "";
      sqlIn = "";

      // The count is taken once so the loop can tell the last element and leave the trailing comma
      // off.
      int lngCnt = identifiers.Count();
      int lngQte = 0;

      sql = filterFrom;
      foreach (object lngObj in identifiers)
      {
        sql += lngObj.ToString();
        sqlIn += lngObj.ToString();
        // The post-increment compares the old index with lngCnt - 1. For three IDs the checks are
        // 0<2, 1<2 and 2<2, so commas follow only the first two.
        if (lngQte++ < lngCnt - 1)
        {
          sql += ",";
          sqlIn += ",";
        }
      }
      // With an empty ID array nothing is appended in the loop, so sql is filterFrom directly
      // followed by filterOrder, e.g. "...IN() ORDER BY ...".
      sql += filterOrder;
    }
    public Object[] SourceDocumentsID { get { return identifiers; } }
    /// <summary>
    /// For most types this includes the caller's filter through AddCondition; DeklNag never
    /// includes it.
    /// </summary>
    public string SqlQueryCount { get { return fieldsString; } }
    public string SqlFilterFrom { get { return filterFrom; } }
    public string SqlFilterOrder { get { return filterOrder; } }
    public string FileldID { get { return fieldId; } }
    public string CLSID { get { return clsId; } }
    public string TypDokumentu { get { return _TypDokumentu; } }
    public string TablePrefix { get { return tablePrefix; } }
    public int PodTypDokumentu { get { return podTypDokumentu; } }
    /// <summary>
    /// True only for fixed-asset history booked with a pre-posting flag of 2.
    /// </summary>
    public bool StandAloneObject { get { return standAloneObject; } }
    /// <summary>
    /// Fixed when the constructor returns; there is no setter or other path that rebuilds it.
    /// </summary>
    public string Sql { get { return sql; } }
    /// <summary>
    /// The comma-separated IDs alone, without query text, in the same order as SourceDocumentsID.
    /// </summary>
    public string SqlIn { get { return sqlIn; } }
    /// <summary>
    /// True only when a DeklNag parameter set was built with a non-empty filter, unless a caller
    /// sets it later. Setting it does not change any query already built.
    /// </summary>
    public bool KsiegowanieDeklaracjiJpk { get { return ksiegowanieDeklaracjiJpk; } set { ksiegowanieDeklaracjiJpk = value; } }
  }
}
