/*
 * Turns a map of database types to XML definition strings into a DatabasesInfo, deserializing each
 * string into a DatabaseInfo under the same key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Optima.Common.DataAccess.DataBase;

namespace DatabaseInfoLoading {
	class DatabasesInfoDeserializer {
		private readonly IDictionary<DatabaseType, string> databaseDefinitions;
		public DatabasesInfoDeserializer(IDictionary<DatabaseType, string> definitions) {
			databaseDefinitions = definitions;
		}

		public DatabasesInfo GetDatabasesInfo() {
			return new DatabasesInfo(databaseDefinitions.Select(ToDatabaseInfoPair).ToDictionary(v => v.Key, v => v.Value));
		}

		/// <summary>
		/// A new XmlSerializer is built on every call, and XML that does not match DatabaseInfo
		/// makes Deserialize throw, which stops the whole GetDatabasesInfo.
		/// </summary>
		private T Deserialize<T>(string xml) {
			var serializer = new XmlSerializer(typeof(T));
			using ( TextReader reader = new StringReader(xml) ) {
				return (T) serializer.Deserialize(reader);
			}
		}
		private KeyValuePair<DatabaseType, DatabaseInfo> ToDatabaseInfoPair(KeyValuePair<DatabaseType, string> definition) {
			return new KeyValuePair<DatabaseType, DatabaseInfo>(definition.Key, Deserialize<DatabaseInfo>(definition.Value));
		}
	}
}
