/*
 * Lists posting headers from CDN.DekretyNag with DeN_Typ=2, optionally for one accounting period,
 * joined to category and subject, with each header's element count as a column. GetTotalCount also
 * counts element rows for the same filtered headers and caches that number. ElementyCount returns
 * either that cached total or a count for a chosen set of header keys. The selected count is
 * cached against the last key array, so repeating the same keys issues no query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Ksiegowosc
{
  public class DeNListaDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Key array of the last selected-count query. ElementyCount compares against it to decide
    /// whether the cached count is still valid.
    /// </summary>
    protected object[] elementyKey;
    /// <summary>
    /// Holds the SQL text of the last selected-count query.
    /// </summary>
    protected string elementyCountSQL = "";
    protected int okresObrachunkowy = 0;
    protected bool numeracjaCiagla = true;
    /// <summary>
    /// Element total written by GetTotalCount. ElementyCount(false, …) returns it, so the value is
    /// 0 until GetTotalCount has run.
    /// </summary>
    protected int elementyCount = 0;
    /// <summary>
    /// Count that belongs to elementyKey. It is reused while the same keys are passed.
    /// </summary>
    protected int elementySelectedCount = 0;

    public DeNListaDataProvider(IDataContext dataContext, bool numeracjaCiagla)
      : base(dataContext)
    {
      this.numeracjaCiagla = numeracjaCiagla;
      InitFileds();
    }

    public DeNListaDataProvider(IDataContext dataContext, int okresObrachunkowyID, bool numeracjaCiagla)
      : base(dataContext)
    {
      this.numeracjaCiagla = numeracjaCiagla;
      okresObrachunkowy = okresObrachunkowyID;
      InitFileds();
    }

    /// <summary>
    /// The constructors set numeracjaCiagla before this call, because it chooses the
    /// NrDzennikaCzastkowego format.
    /// </summary>
    protected void InitFileds()
    {
      KeyField = "DeN_Denid";
      AddFields("DeN_Nrksiegi", "DeN_Datadok", "DeN_Dokument", "DeN_Kwotawn", "DeN_Kwotama", "DeN_Identksieg",
        "DeN_Kategoria", "DeN_Bufor", "DeN_Dziennik", "DeN_Nrdziennika", "DeN_Dziid", "DeN_Storno",
        "DeN_Opezalid", "DeN_Oobid", "DeN_DataWys", "DeN_DataOpe", "DeN_Dziennik", "DeN_NumerKSeF",
        "DeN_RodzajDowoduKsiegowego", "DeN_KwotaOperacjiGopodarczej",
        "Kat_KodSzczegol", "Pod_Kod"
      );
      AddExpression("rtrim(convert(char, DeN_Nrksiegi)) + case DeN_Bufor when 1 then ' B' else ' ' end", "NrDziennika");
      if (numeracjaCiagla)
      {
        AddExpression("rtrim(DeN_Dziennik+'/' + convert(char, DeN_NrDziennika))", "NrDzennikaCzastkowego");
      }
      else
      {
        AddExpression("rtrim(DeN_Dziennik+'/' + convert(char(7), DeN_DataDok, 111) + '/' + convert(char, DeN_NrDziennika))", "NrDzennikaCzastkowego");
      }
      AddExpression("rtrim(Pod_Nazwa1 +' '+ Pod_Nazwa2 +' '+ Pod_Nazwa3)", "Pod_Nazwa");
      // Shows the buffer resource text when DeN_Bufor is 1 and the order resource text for any
      // other value, NULL included.
      AddExpression("case when DeN_Bufor = 1 then '" + Properties.Resources.Bufor + "' else '" + Properties.Resources.Polecenie + "' end", "Konto");
      // ElemCount and ElementyCount are the same correlated subquery under two aliases, giving the
      // element rows of each header.
      AddExpression("(select count(DeE_DeEId) from cdn.DekretyElem where DeE_DeNId = DeN_DeNId)", "ElemCount");
      AddExpression("(select count(DeE_DeEId) from cdn.DekretyElem where DeE_DeNId = DeN_DeNId)", "ElementyCount");
      // The export column reads yes whenever DeN_TS_Export holds any timestamp.
      AddExpression("case when DeN_TS_Export is not null then '" + Properties.Resources.YesNoString_Yes + "' else '" + Properties.Resources.YesNoString_No + "' end", "Wyeksportowano");
    }

    protected override string From
    {
      get
      {
        return "CDN.DekretyNag A left outer join CDN.Kategorie B on (A.DeN_KatID = B.Kat_KatID) left outer join CDN.PodmiotyView C on (A.DeN_PodmiotId = C.Pod_PodID and A.DeN_PodmiotTyp = C.Pod_PodmiotTyp)";
      }
    }

    protected override string MandatoryFilter
    {
      get
      {
        // Without a period only DeN_Typ=2 applies. Period 4 adds " and DeN_OObId=4".
        return "DeN_Typ=2" +
          (okresObrachunkowy != 0 ? " and DeN_OObId=" + okresObrachunkowy.ToString() : "");
      }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("DeN_Dokument");
      fields.AddIfNotContains("DeN_Bufor");
      fields.AddIfNotContains("DeN_Storno");
      fields.AddIfNotContains("DeN_Opezalid");
      fields.AddIfNotContains("DeN_Dziid");
    }

    /// <summary>
    /// Counts rows of the filtered header query left-joined to CDN.DekretyElem and stores the
    /// result in elementyCount. It then returns the base header count. Because the join is outer,
    /// headers with 3 and 0 elements give 3 + 1 = 4. When containsMainTable is reported, no WHERE
    /// clause is added to this count.
    /// </summary>
    public override int GetTotalCount(string filterExpression)
    {
      var convertedFilterExpression = ConvertFilterExpression(filterExpression);
      bool containsMainTable;
      var from = GetFullFromForTotalCount(convertedFilterExpression, out containsMainTable) + " left outer join CDN.DekretyElem D On (A.DeN_DeNId = D.DeE_DeNId)";
      var where = containsMainTable ? String.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
      using (IDbConnection conn = CreateConnection())
      {
        IDbCommand command = conn.CreateCommand();
        command.CommandText = dataContext.Query.Select("COUNT(*)").From(from).Where(where).ToString();
        PrepareConnectionBeforeExecute(conn, command, true);
        elementyCount = (int)command.ExecuteScalar();
      }
      // The return value is the base class's header count, not the element count computed above.
      return base.GetTotalCount(filterExpression);
    }

    /// <summary>
    /// With ASelected false it returns the cached total. With ASelected true, a null or empty key
    /// array gives 0.
    /// </summary>
    public int ElementyCount(bool ASelected, object[] AKeys)
    {
      int result = 0;
      if (!ASelected)
      {
        result = elementyCount;
      }
      else
      {
        if ((AKeys != null) && (AKeys.Length > 0))
        {
          // Compares the arrays element by element. On the first call elementyKey is null, so the
          // comparison fails and the query runs.
          if (!((IStructuralEquatable)AKeys).Equals(elementyKey, StructuralComparisons.StructuralEqualityComparer))
          {
            string datasetFilter = "";
            StringBuilder datasetFilterBuilder = new StringBuilder();
            int parameterIndex = 0;
            // Three keys build "@p0,@p1,@p2,". The trailing comma is cut and parentheses are
            // added, giving "(@p0,@p1,@p2)".
            Array.ForEach(AKeys, x => datasetFilterBuilder.AppendFormat("@p{0},", parameterIndex++));
            datasetFilter = datasetFilterBuilder.ToString();
            datasetFilter = datasetFilter.Substring(0, datasetFilter.Length - 1);
            datasetFilter = "(" + datasetFilter + ")";
            string sqlText = "select count(*) from cdn.dekretyelem where dee_denid in " + datasetFilter;
            using (IDbConnection conn = CreateConnection())
            {
              IDbCommand command = conn.CreateCommand();
              command.CommandText = sqlText;
              for (int i = 0; i < AKeys.Length; i++)
              {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                // A null key is sent as DBNull, which matches no row in an IN list.
                parameter.Value = AKeys[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
              }
              PrepareConnectionBeforeExecute(conn, command, false);
              elementyCountSQL = sqlText;
              elementySelectedCount = (int)command.ExecuteScalar();
              result = elementySelectedCount;
              // Keeps the array reference so the next call with equal contents returns
              // elementySelectedCount without a query.
              elementyKey = AKeys;
            }
          }
          else
            result = elementySelectedCount;
        }
      }
      return result;
    }
  }
}
