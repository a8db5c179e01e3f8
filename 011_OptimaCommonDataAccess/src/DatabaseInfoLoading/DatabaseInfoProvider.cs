/*
 * Turns a map of database types to XML strings into a DatabasesInfo by deserializing each string
 * into a DatabaseInfo with XmlSerializer, keeping the same keys. The constructor only stores the
 * map, and every GetDatabasesInfo call reparses all entries into new objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Optima.Common.DataAccess.DataBase;

namespace DatabaseInfoLoading
{
    internal class DatabaseInfoProvider
    {
        public DatabaseInfoProvider(IDictionary<DatabaseType, string> config)
        {
            this.config = config;
        }

        public DatabasesInfo GetDatabasesInfo()
        {
            // Keys come straight from the source dictionary, so ToDictionary cannot hit a
            // duplicate key; one unparsable entry aborts the whole result.
            return new DatabasesInfo(
                config.Select(
                    v => new KeyValuePair<DatabaseType, DatabaseInfo>(v.Key, Deserialize<DatabaseInfo>(v.Value)))
                    .ToDictionary(v => v.Key, v => v.Value));
        }

        private T Deserialize<T>(string configXml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new System.IO.StringReader(configXml))
            {
                // XmlSerializer throws InvalidOperationException on malformed or mismatched XML,
                // and it propagates to the caller.
                return (T)serializer.Deserialize(reader);
            }
        }

        private readonly IDictionary<DatabaseType, string> config;
    }
}
