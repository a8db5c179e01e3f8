/*
 * Stores a set of selected integer ids in cdn.WkrZaznaczenia2 under one string key, so SQL
 * elsewhere can join on that key, and deletes them again with Clear. PutItemsInToTable first
 * removes any rows for the key, then inserts one row per id inside a single transaction on a
 * company connection and returns the key. Rows are numbered from 1 in array order, with the
 * remaining GID columns set to 0.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using CDNBase;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Services
{
    public class WkrZaznaczenia2
    {
        private readonly OptimaContext _dataContext;

        /// <summary>
        /// A single static Random is shared by every instance.
        /// </summary>
        private static readonly Random Random = new Random();

        public WkrZaznaczenia2(OptimaContext context)
        {
            _dataContext = context;
        }

        public void Clear(string guid)
        {
            var sqlDelete = "DELETE FROM cdn.WkrZaznaczenia2 WHERE WkZ2_GUID=" + StringExtensions.ToSql(guid);
            _dataContext.Data.SqlUtils.ExecuteSqlQuery(sqlDelete);
        }

        public string PutItemsInToTable(int[] selectedItems)
        {
            // A fresh Guid string serves as the key. Callers need it to read the rows back or to
            // Clear them.
            return PutItemsInToTable(selectedItems, Guid.NewGuid().ToString());
        }

        public string PutItemsInToTable(int[] selectedItems, string guid)
        {
            // Old rows for this key are deleted through SqlUtils, outside the insert transaction,
            // so a failed insert still leaves them deleted.
            Clear(guid);

            using (IDbConnection conn = _dataContext.Data.CreateCompanyConnection())
            {
                IDbTransaction trans = conn.BeginTransaction();
                IDbCommand cmd = conn.CreateCommand();
                cmd.Transaction = trans;
                
                try
                { 
                    var sqlInsert = "INSERT INTO cdn.WkrZaznaczenia2 (WkZ2_GUID, WkZ2_RekordLp, WkZ2_GIDTyp, WkZ2_GIDFirma, WkZ2_GIDNumer, WkZ2_GIDLp) VALUES";
                    // Numbers rows 1..n in array order. Example: [7, 9] inserts (guid, 1, 0, 0, 7,
                    // 0) and (guid, 2, 0, 0, 9, 0). A repeated id becomes a separate row, and an
                    // empty array commits no rows and still returns the key.
                    int rekordLp = 0;

                    foreach (int dok in selectedItems)
                    {
                        cmd.CommandText = sqlInsert + " (" +
                                    StringExtensions.ToSql(guid) + ", " +
                                    (++rekordLp) + ", " +
                                    0 + ", " +
                                    0 + ", "+
                                    dok + ", " + 0 + ")";
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (DbException)
                {
                    trans.Rollback();
                    throw;
                }
                finally
                {
                    // Closes the connection whether the transaction committed or not.
                    conn.Close();
                }
            }

            return guid;
        }

        private string GenerateUniqueGuid()
        {
            int guid = 0;
            int tryCount = 0;
            bool correctValue;

            do
            {
                // The upper bound is exclusive, so candidates fall between 1 and 1000000.
                guid = Random.Next(1, 1000001);
                var sqlTestQuery = String.Format("SELECT Count(*) FROM cdn.WkrZaznaczenia2 WHERE WkZ2_GUID='{0}'", guid);
                // A candidate is accepted when no row already uses it as a key.
                correctValue = Convert.ToInt32(_dataContext.Data.SqlUtils.GetSqlScalar(sqlTestQuery)) == 0 || tryCount == 20;
                tryCount++;
            } while (!correctValue);

            if (tryCount == 20)
            {
                throw new ApplicationException(Wydruki_Resources.Nie_można_wygenerować_unikalnego_numeru_GIUID_dla_cdnWkrZaznaczenia2);
            }

            return guid.ToString();
        }
    }
}
