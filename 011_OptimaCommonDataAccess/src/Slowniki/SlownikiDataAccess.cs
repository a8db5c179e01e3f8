/*
 * Runs queries against the company or the config database and returns the results as an
 * int-to-string dictionary or as a string collection. Every loader first adds a generic lookup
 * item according to LookupItemType. It then opens a connection, builds and runs the query, and
 * writes one entry per row. LoadDictionary and the short LoadCollectionWithDistinct overload only
 * fill in defaults and forward the call, while LoadDictionaryFromQuery runs the SQL it is given as
 * it stands.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.ComponentModel;
   using System.Data;
   using System.Data.Common;

   using Optima.Common.DataAccess.Common;
   using Optima.Common.DataAccess.Helper;
   using Optima.Common.DataAccess.Querying;
   using Optima.Common.Helpers;

   #region Interface
   [Localizable(false)]
   public class SlownikiDataAccess
   {
      #region Members

      /// <summary>
      /// Supplies the connections and the query and filter builders that every method uses.
      /// </summary>
      private readonly IDataContext _dataContext;

      #endregion
      #region Publiczne konstruktory i metody

      public SlownikiDataAccess(IDataContext dataContext)
      {
         _dataContext = dataContext;
      }

      /// <summary>
      /// Forwards with LookupItemType.Custom and the company database.
      /// </summary>
      public IDictionary<int, string> LoadDictionary(string from, string key, string dicValue, string selector, int[] types, string filter, string orderBy)
      {
         return LoadDictionary(from, key, dicValue, selector, types, filter, orderBy, LookupItemType.Custom, false);
      }
      /// <summary>
      /// Forwards without DISTINCT.
      /// </summary>
      public IDictionary<int, string> LoadDictionary(string from, string key, string dicValue, string selector, int[] types, string filter, string orderBy, LookupItemType addGenericItemType, bool configDataBase)
      {
         return LoadDictionaryWithDistinct(from, false, key, dicValue, selector, types, filter, orderBy, addGenericItemType, configDataBase);
      }

      /// <summary>
      /// Builds "1=1 AND filter AND selector IN (t0, t1, ...)". Keys that repeat overwrite
      /// earlier values, so the last row wins; a generic lookup item is added before any row.
      /// </summary>
      public IDictionary<int, string> LoadDictionaryWithDistinct(string from, bool useDistinct, string key, string dicValue, string selector, int[] types, string filter, string orderBy, LookupItemType addGenericItemType, bool configDataBase)
      {
         var res = new Dictionary<int, string>();

         DictionaryHelper.AddLookupTypeItem(res, addGenericItemType);

         // configDataBase picks the config connection, otherwise the company one; disposing it at
         // the end of the using block closes it.
         using (var con = configDataBase ? _dataContext.CreateConfigConnection() : _dataContext.CreateCompanyConnection())
         {
            var cmd = con.CreateCommand();

            IFilterBuilder builder = _dataContext.Where.Condition("1=1");

            if (!String.IsNullOrEmpty(filter))
               builder.And.Condition(filter);

            // selector must not be null, because its Length is read; an empty selector, or a null
            // or empty types array, adds no IN condition.
            if ((selector.Length > 0) && (types != null) && (types.Length != 0))
            {
               // One IN list, so the types combine with the earlier AND terms as a single
               // condition.
               builder.And.In(selector, Array.ConvertAll(types, t => (object)t));
            }

            var where = builder.ToString();

            cmd.CommandText = _dataContext.Query
                .Distinct(useDistinct)
                .Select(String.Format("{0},{1}", key, dicValue))
                .From(from)
                .Where(where)
                .OrderBy(orderBy).ToString();

            // With CloseConnection, closing the reader also closes the connection.
            var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

            var selectedColumnName = dicValue;
            // If dicValue carries an alias, the reader column is the text after it: "Nazwa as
            // Opis" gives "Opis". The search ignores case, but the alias keeps its original case.
            var indexOf = dicValue.ToLower().IndexOf(" as ", StringComparison.Ordinal);
            if (indexOf > -1)
               selectedColumnName = dicValue.Substring(indexOf + 4);

            while (reader.Read())
            {
               // key is used both in the SELECT list and as the reader column name, so it must
               // name the result column exactly as written.
               res[((IDataRecord)reader)[key].ToInteger()] = ((IDataRecord)reader)[selectedColumnName].ParseToString();
            }

            reader.Close();
         }

         return res;
      }

      /// <summary>
      /// Defaults: DISTINCT on, no filter or type list, company database, and ORDER BY 1, which
      /// sorts by the single selected column.
      /// </summary>
      public ICollection<string> LoadCollectionWithDistinct(string from, string columnName, LookupItemType addGenericItemType)
      {
         return LoadCollectionWithDistinct(from, true, columnName, "", null, "", "1", addGenericItemType, false);
      }

      public ICollection<string> LoadCollectionWithDistinct(string from, bool useDistinct, string dicValue, string selector, int[] types, string filter, string orderBy, LookupItemType addGenericItemType, bool configDataBase)
      {
         var res = new Collection<string>();

         DictionaryHelper.AddLookupTypeItem(res, addGenericItemType);

         using (var con = configDataBase ? _dataContext.CreateConfigConnection() : _dataContext.CreateCompanyConnection())
         {
            var cmd = con.CreateCommand();

            IFilterBuilder builder = _dataContext.Where.Condition("1=1");

            if (!String.IsNullOrEmpty(filter))
               builder.And.Condition(filter);

            if ((selector.Length > 0) && (types != null) && (types.Length != 0))
            {
               builder.And.In(selector, Array.ConvertAll(types, t => (object)t));
            }

            var where = builder.ToString();

            cmd.CommandText = _dataContext.Query
                .Distinct(useDistinct)
                .Select(dicValue)
                .From(from)
                .Where(where)
                .OrderBy(orderBy).ToString();

            var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);

            while (reader.Read())
            {
               // Only the first column is read, so dicValue should select a single column. A NULL
               // value adds an empty string, because DBNull.ToString returns one.
               res.Add(((IDataRecord)reader)[0].ToString());
            }

            reader.Close();
         }

         return res;
      }

      /// <summary>
      /// configDb defaults to true, so unlike the other loaders this one uses the config database
      /// unless told otherwise. Column 0 is read as Int32 and column 1 with GetString, so the query
      /// must return them in that order and with those types.
      /// </summary>
      public IDictionary<int, string> LoadDictionaryFromQuery(string query, LookupItemType addGenericItemType, bool configDb = true)
      {
         var result = new Dictionary<int, string>();

         DictionaryHelper.AddLookupTypeItem(result, addGenericItemType);

         using (var connection = configDb ? _dataContext.CreateConfigConnection() : _dataContext.CreateCompanyConnection())
         {
            var command = connection.CreateCommand();

            command.CommandText = query;
            var reader = command.ExecuteReader(CommandBehavior.CloseConnection);

            while (reader.Read())
            {
               // A repeated id overwrites the earlier entry.
               result[reader.GetInt32(0)] = reader.GetString(1);
            }

            reader.Close();
         }

         return result;
      }
      #endregion
   }

   #endregion
}
