using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess;
using Optima.Common.Logic.Filters.Parser;

namespace Optima.Common.Logic.Filters
{
  /// <summary>
  /// Kontekst danych wymaganych dla obsługi filtrów.
  /// </summary>
  public class FilterContext
  {
    private readonly IFilterRepositoryFactory factory;
    private readonly ProcedureId procedureId;
    private readonly int listId;
    private readonly string listName;

    private readonly OptimaContext context;
    private readonly IDataContext dataContext;
    private readonly IFilterParser parser;
    private readonly IOptimaAccess optimaAccess;

    private readonly string tables;

    private IDictionary<int, string> operatorzyIdKod;
    private DatabaseEntityInfoCollection databaseEntityInfoCollection;

    private readonly bool stosujObligatoryFilter;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="procId"></param>
    /// <param name="listId"></param>
    /// <param name="listName"></param>
    /// <param name="tables"></param>
    public FilterContext(OptimaContext context, ProcedureId procId, int listId, [Localizable(false)] string listName, [Localizable(false)] string tables)
    {
      // Defaults set before the constructor body so the fields hold values even if reading the
      // context throws part way.
      this.listName = string.Empty;
      this.tables = string.Empty;
      stosujObligatoryFilter = true;

      this.context = context;
      dataContext = context.Data;
      optimaAccess = context.OptimaAccess;
      factory = context.FilterRepositoryFactory;

      this.procedureId = procId;
      this.listId = listId;
      this.listName = listName;
      this.tables = tables;

      // The parser is created once per context and shared by every filter this context serves.
      parser = context.FilterParserFactory.CreateParser();
      // Read once here; a later change in configuration is not seen by this instance.
      stosujObligatoryFilter = context.ConfigService.UseObligatoryFilter;
    }

    /// <summary>
    /// Aktualny kontekst danych.
    /// </summary>
    public IDataContext DataContext
    {
      get { return dataContext; }
    }

    /// <summary>
    /// Aktywna procedura.
    /// </summary>
    public ProcedureId ProcedureId
    {
      get { return procedureId; }
    }

    /// <summary>
    /// Identyfikator wykorzystywanej listy.
    /// </summary>
    public int ListId
    {
      get { return listId; }
    }

    /// <summary>
    /// Nazwa listy.
    /// </summary>
    public string ListName
    {
      get { return listName; }
    }

    /// <summary>
    /// Fabryka repozytorium.
    /// </summary>
    public IFilterRepositoryFactory Factory
    {
      get { return factory; }
    }

    /// <summary>
    /// Parser wyrażeń filtra.
    /// </summary>
    public IFilterParser Parser
    {
      get { return parser; }
    }

    /// <summary>
    /// Dostęp do informacji o pracującym operatorze.
    /// </summary>
    public IOptimaAccess OptimaAccess
    {
      get { return optimaAccess; }
    }

    /// <summary>
    /// Informacje o bazie danych używanej w systemie.
    /// </summary>
    public DatabaseEntityInfoCollection DatabaseEntityInfoCollection
    {
      get
      {
        // Built once on first use and then reused; with no table list it stays null and null is
        // returned.
        if (databaseEntityInfoCollection == null && !string.IsNullOrEmpty(tables))
        {
          // The company database description is tried first; its table set decides whether the
          // fallback runs.
          IFilterColumnReader reader = new FilterColumnDatabaseInfoReader(tables, dataContext.DatabasesInfo[Optima.Common.DataAccess.DataBase.DatabaseType.Company]);
          databaseEntityInfoCollection = reader.GetTableInfoCollection();
          // An empty or missing table set means the names were not found there, so the
          // configuration database description is tried instead.
          if (databaseEntityInfoCollection.Tables == null || databaseEntityInfoCollection.Tables.Count == 0)
          {
            reader = new FilterColumnDatabaseInfoReader(tables, dataContext.DatabasesInfo[Optima.Common.DataAccess.DataBase.DatabaseType.Config]);
            databaseEntityInfoCollection = reader.GetTableInfoCollection();
          }
        }
        return databaseEntityInfoCollection;
      }
    }

    /// <summary>
    /// Słownik operatorów (ID > KOD).
    /// </summary>
    public IDictionary<int, string> Operators
    {
      get { return GetOperatorzyIdKod(); }
    }

    /// <summary>
    /// Identyfikator pracującego operatora.
    /// </summary>
    public int OperatorId
    {
      get { return optimaAccess.LoginInfo.OperatorID; }
    }

    /// <summary>
    /// Flaga określająca, czy pracujący operator jest administratorem.
    /// </summary>
    public bool Admin
    {
      // The parameters object is cast to the COM operator parameters; Administrator equal to 1
      // means an administrator, any other value does not.
      get { return ((CDNBase.IParametryOperatora)optimaAccess.LoginInfo.OperatorParam).Administrator == 1; }
    }

    /// <summary>
    /// Flaga określająca czy filtr obowiazkowy ma być stosowany.
    /// </summary>
    public bool StosujFiltryObowiazkowe
    {
      get { return stosujObligatoryFilter; }
    }

    /// <summary>
    /// Loaded from the configuration service on first call and cached for the life of this context.
    /// </summary>
    private IDictionary<int, string> GetOperatorzyIdKod()
    {
      return operatorzyIdKod ?? (operatorzyIdKod = context.ConfigService.OperatorzyIdKod);
    }
  }
}
