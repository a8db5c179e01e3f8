/*
 * Produces the obligatory filter expression for the logged-in operator on one procedure and list,
 * and supplies the global dynamic variables that expression is computed with. The constructor
 * captures the operator id, the obligatory-filter setting and the shared filter cache once. A
 * request first looks in that cache under a procedure/list key. On a miss it reads the stored SQL
 * text from the filters table, substitutes and computes its dynamic variables, and stores the
 * result back in the cache. Changing ProcedureId later points lookups at another cache key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.Logic.Filters
{
  /// <summary>
  /// Klasa pomocnicza do obsługi filtrów.
  /// Zawiera metody odczytująca standardowy filtr obowiązkowy oraz standardowe zmienne dynamiczne.
  /// </summary>
  [Localizable(false)]
  public class FilterHelper
  {
    #region Pola prywatne
    private readonly OptimaContext context;
    private readonly IDataContext dataContext;
    private ProcedureId procedureId;
    #endregion

    #region Konstruktor klasy
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="context">Optima Context.</param>
    /// <param name="procId">Włączona aktywna procedura.</param>
    /// <param name="listId">Aktywna lista.</param>
    public FilterHelper(OptimaContext context, ProcedureId procId, int listId)
    {
      this.context = context;
      dataContext = context.Data;

      this.procedureId = procId;
      this.listId = listId;
      // Read once here, so the query below only ever matches rows owned by the operator logged in
      // at construction.
      operatorId = context.OptimaAccess.LoginInfo.OperatorID;

      stosujObligatoryFilter = context.ConfigService.UseObligatoryFilter;
      filterCache = context.FilterRepositoryFactory.Cache;
    }
    #endregion

    #region Właściwości
    /// <summary>
    /// Aktywny filtr obowiązkowy.
    /// </summary>
    public string ObligatoryFilterExpression
    {
      get { return GetObligatoryFilterExpression(); }
    }

    /// <summary>
    /// Aktywna procedura.
    /// </summary>
    public ProcedureId ProcedureId
    {
      get { return procedureId; }
      set { procedureId = value; }
    }
    #endregion

    #region Pola prywatne
    private readonly int listId = 1;
    private readonly int operatorId;
    private readonly bool stosujObligatoryFilter = true;
    private readonly FilterCache filterCache;
    #endregion

    #region Metody
    /// <summary>
    /// Zwraca zdefiniowany filtr obowiązkowy.
    /// </summary>
    /// <returns></returns>
    public string GetObligatoryFilterExpression()
    {
      string expression = string.Empty;
      // With obligatory filters switched off or no active procedure, the empty string is returned
      // and the cache is never touched.
      if (stosujObligatoryFilter && procedureId != ProcedureId.None)
      {
        FilterCacheKey key = new FilterCacheKey(procedureId, listId);
        // A cache hit skips both the query and the dynamic variable processing.
        if (filterCache.TryGetObligaroryExpression(key, out expression))
        {
          return expression;
        }

        // Builds the WHERE text from the procedure, list and operator; for example, procedure 12,
        // list 3 and operator 5 give FIL_ProcID = 12 AND FIL_ListaID = 3 … AND FIL_StaNumer = 5.
        expression = dataContext.SqlUtils.GetSqlString(
          dataContext.Query
                    .Select("FIL_FiltrSQL")
                    .From("CDN.Filtry")
                    .Where("FIL_ProcID = " + ((int)procedureId).ToString("0")
                        + " AND FIL_ListaID = " + listId.ToString("0")
                        + " AND FIL_Lp = 0"
                        + " AND FIL_StaTyp = 1"
                        + " AND FIL_StaFirma = 0"
                        + " AND FIL_StaNumer = " + operatorId.ToString("0")).ToString(), true);

        if (!string.IsNullOrEmpty(expression))
        {
          // Text variables are inserted before Compute runs, the same order FilterManager uses for
          // its obligatory filter.
          DynamicExpressionManager p = new DynamicExpressionManager(expression, GetGlobalDynamicVariables());
          expression = p.WstawZmienneTekstowe(expression);
          expression = p.Compute(expression);
        }

        // The result is stored even when the query found nothing, so the cache also holds that
        // result for this key.
        filterCache.UpdateObligatoryExpression(key, expression);
      }
      return expression;
    }

    /// <summary>
    /// Zwraca globalne zmienne dynamiczne.
    /// </summary>
    /// <returns></returns>
    public IDictionary<string, DynamicVariable> GetGlobalDynamicVariables()
    {
      // A new dictionary on each call, filled only with the global variables for the filter
      // context.
      IDictionary<string, DynamicVariable> dynamicValues = new Dictionary<string, DynamicVariable>();

      // zmienne globalne
      AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(context);
      analizyWydrukiService.LadujZmienneDynamiczneGlobalne(dynamicValues, AnalizyWydrukiService.DynamicVariableContext.Filters, ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy);

      return dynamicValues;
    }
    #endregion
  }
}
