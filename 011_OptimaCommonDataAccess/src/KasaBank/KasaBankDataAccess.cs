/*
 * Reads every bank register id and symbol from CDN.BnkRachunki, ordered by symbol, into a
 * dictionary keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Optima.Common.DataAccess.KasaBank
{
  public class KasaBankDataAccess
  {
    private IDataContext DataContext;
    public KasaBankDataAccess(IDataContext dataContext)
    {
      DataContext = dataContext;
    }

    public IDictionary<int, String> LoadRejestryKB()
    {
      var dictionary = new Dictionary<int, String>();
      using (IDbConnection connection = DataContext.CreateCompanyConnection())
      {
        IDbCommand comm = connection.CreateCommand();
        comm.CommandText = DataContext.Query.Select("BRa_BRaId, BRa_Symbol").From("CDN.BnkRachunki").OrderBy("BRa_Symbol").ToString();

        // CloseConnection closes the connection when the reader is closed, and the using block
        // disposes the connection as well.
        var reader = comm.ExecuteReader(CommandBehavior.CloseConnection);
        while (reader.Read())
        {
          int baid = (int)reader["BRa_BRaId"];
          string symbol = (string)reader["BRa_Symbol"];
          // The indexer assignment means a repeated id keeps its last symbol instead of throwing.
          dictionary[baid] = symbol;
        }
        reader.Close();
      }

      return dictionary;
    }
  }
}
