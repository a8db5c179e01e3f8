/*
 * Holds the deserialized schema for each database type and returns one by type. The indexer throws
 * KeyNotFoundException for a type that has no entry.
 */
using System.Collections.Generic;

namespace Optima.Common.DataAccess.DataBase
{
    [System.Serializable()]
    public class DatabasesInfo
    {
        private readonly IDictionary<DatabaseType, DatabaseInfo> infos;

        public DatabasesInfo(IDictionary<DatabaseType, DatabaseInfo> infos)
        {
            this.infos = infos;
        }

        public DatabaseInfo this[DatabaseType databaseType]
        {
            get
            {
                return infos[databaseType];
            }
        }

        public DatabaseInfo GetDatabaseInfo(bool config)
        {
            // true selects the Config database and false the Company one.
            return this[config ? DatabaseType.Config : DatabaseType.Company];
        }
    }
}
