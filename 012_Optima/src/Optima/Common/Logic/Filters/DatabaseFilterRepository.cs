/*
 * Loads every non-User filter for the context's procedure and list, from table CDN.Filtry or from
 * the cached merged list. The base constructor creates a DatabaseFilterMapper and then runs
 * LoadCore, which chooses LoadFromCache or ReloadAll. Each load resets the key generator, so the
 * filters get sequential GeneratedId values from a fresh start. Later writes reach the database
 * through the base Add, Insert and Remove, which call the mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Logic.Filters.Repository;
using log4net;


namespace Optima.Common.Logic.Filters
{
    [System.ComponentModel.Localizable(false)]
    public class DatabaseFilterRepository : FilterRepositoryBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DatabaseFilterRepository));

        /// <summary>
        /// Passing true makes the base Add give a GeneratedId to filters added after loading.
        /// </summary>
        public DatabaseFilterRepository(FilterContext context, FilterCache cache, IKeyGenerator generator) :
            base(context, cache, true, generator)
        {
        }

        protected override IFilterMapper CreateFilterMapper()
        {
            return new DatabaseFilterMapper(this.FilterContext.DataContext, this.FilterContext.ProcedureId, this.FilterContext.ListId);
        }

        protected override void LoadFromCache(IList<IFilter> list)
        {
            // The cache holds the merged list from both stores, so only filters whose current Type
            // is not User are kept.
            IEnumerable<IFilter> filters = list.Where((o) => o.Type != FilterType.User);
            this.Generator.Reset();
            foreach (IFilter filter in filters)
            {
                //przypisanie wygenerowanego identyfikatora, który służy
                //do jednoznacznego wskazywania filtra w liście
                filter.GeneratedId = this.Generator.GetNextId();
                this.List.Add(filter);
            }
        }

        protected override void ReloadAll()
        {
            IDataContext dataContext = this.FilterContext.DataContext;
            using (IDbConnection connection = dataContext.CreateConfigConnection())
            {
                //wykonanie zapytania
                IDbCommand command = connection.CreateCommand();
                // The query uses the same procedure, list and FIL_StaFirma = 0 scope as the
                // mapper's UPDATE and DELETE statements.
                command.CommandText = (dataContext.Query.Select("FIL_Lp, FIL_StaTyp, FIL_StaNumer, FIL_Nazwa, FIL_FiltrSym, FIL_FiltrSQL, FIL_Domyslny")
                                 .From("CDN.Filtry")
                                 .Where("FIL_ProcID = " + ((int)this.FilterContext.ProcedureId).ToString() + " AND FIL_ListaID = " +
                                        this.FilterContext.ListId.ToString() + " AND FIL_StaFirma = 0 ")).ToString();

                // CloseConnection closes the connection when the reader is closed, and the using
                // block also disposes it.
                IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);

                IFilterParser parser = this.FilterContext.Parser;
                this.Generator.Reset();

                while (reader.Read())
                {
                    //konstrukcja filtra
                    Filter filter = new Filter();
                    filter.BeginUpdate();

                    //przypisanie identyfikatora generowanego na użytek listy
                    filter.GeneratedId = this.Generator.GetNextId();
                    filter.Name = (string)reader["FIL_Nazwa"];
                    filter.SQLExpression = (string)reader["FIL_FiltrSQL"];
                    filter.SymbolicExpression = (string)reader["FIL_FiltrSym"];
                    filter.IsStandard = (Convert.ToInt32(reader["FIL_Domyslny"]) == 1);
                    // The stored FIL_Lp is kept separately because the mapper matches rows on it
                    // in UPDATE and DELETE, even after Lp changes.
                    filter.OriginalLp = Convert.ToInt32(reader["FIL_Lp"]); ;

                    // FIL_StaTyp 0 gives Global. A nonzero value with FIL_Lp 0 gives Obligatory,
                    // and any other Lp gives Operator. For example, StaTyp 1 with Lp 4 gives
                    // Operator. This matches the mapper, which writes Obligatory filters with Lp 0
                    // and StaTyp 1.
                    filter.OriginalType = (Convert.ToInt32(reader["FIL_StaTyp"]) == 0) ? FilterType.Global : ((Convert.ToInt32(reader["FIL_Lp"]) == 0) ? FilterType.Obligatory : FilterType.Operator);
                    filter.Operators = this.FilterContext.Operators;
                    // FIL_StaNumer is kept as the original owner id, which the mapper also uses to
                    // find the row.
                    filter.OriginalOwnerId = Convert.ToInt32(reader["FIL_StaNumer"]);
                    // If parsing fails, the error is only logged, and the stored SQL text is kept
                    // unmodified.
                    if (parser.CanConvertSymbolicFilter(filter.SymbolicExpression))
                    {
                        try
                        {
                            filter.Expression = parser.ParseSymbolicFilter(this.FilterContext.DatabaseEntityInfoCollection, filter.SymbolicExpression);
                            // The SQL text is rebuilt from the parsed expression, replacing the
                            // stored FIL_FiltrSQL value.
                            filter.SQLExpression = parser.ConvertToSqlExpression(this.FilterContext.DatabaseEntityInfoCollection, filter.Expression);

                            // Marked modified, so a later base Insert of this filter calls
                            // mapper.Update and saves the regenerated SQL.
                            filter.IsModified = true;
                        }
                        catch (Exception)
                        {
                            log.Error(string.Format("Filter {0} : error while parsing the following expression - {1}", filter.Name, filter.SymbolicExpression));
                        }
                    }
                    else if (filter.SymbolicExpression.StartsWith("A ") || filter.SymbolicExpression.StartsWith("N "))
                    {
                        // For a symbolic text the parser cannot convert, a leading "A " or "N " is
                        // cut off and the rest is kept as the expression. Any other text leaves
                        // Expression unset.
                        filter.Expression = filter.SymbolicExpression.Remove(0, 2);
                    }
                    filter.EndUpdate();
                    this.List.Add(filter);
                }
            }
        }
    }
}
