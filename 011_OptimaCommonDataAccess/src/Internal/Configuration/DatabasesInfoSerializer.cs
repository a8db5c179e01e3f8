/*
 * Turns XML strings, one per database type, into a DatabasesInfo. Each string is read with
 * XmlSerializer as a DatabaseInfo and stored under the same type. Every call parses all strings
 * again, and malformed XML throws, so no partial result is returned.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.DataBase;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace Optima.Common.DataAccess.Internal.Configuration
{
    internal class DatabasesInfoSerializer
    {
        private readonly IDictionary<DatabaseType, string> serializedValues;

        public DatabasesInfoSerializer(IDictionary<DatabaseType, string> serializedValues)
        {
            this.serializedValues = serializedValues;
        }

        public DatabasesInfo Deserialize()
        {
            var databasesInfo = serializedValues.Select(kvp => new KeyValuePair<DatabaseType, DatabaseInfo>(kvp.Key, Deserialize<DatabaseInfo>(kvp.Value))).ToDictionary(v => v.Key, v => v.Value);
            return new DatabasesInfo(databasesInfo);
        }

        private T Deserialize<T>(string xml)
        {
            var deserializer = new XmlSerializer(typeof(T));
            using (TextReader reader = new StringReader(xml))
            {
                return (T)deserializer.Deserialize(reader);
            }
        }
    }
}
