/*
 * Root of one database's schema as read from XML, holding arrays of tables and views with lookups
 * of entities by name and by prefix. Both lookups are built together the first time either Get
 * method is called and are never rebuilt, so tables or views assigned later are not found through
 * them. Keys are compared ignoring case. When two entities share a key, views overwrite tables and
 * later items overwrite earlier ones.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable()]
    [XmlRootAttribute("root")]
    public class DatabaseInfo
    {
        private IDictionary<string, DatabaseEntityInfo> byPrefix;
        private IDictionary<string, DatabaseEntityInfo> byName;

        private TableInfo[] tables;
        private ViewInfo[] views;
        
        [XmlElement("table")]
        public TableInfo[] Tables
        {
            get { return tables; }
            set
            {
                if (value != null)
                {
                    tables = value;
                }
            }
        }

        [XmlElement("view")]
        public ViewInfo[] Views
        {
            get { return views; }
            set
            {
                if (value != null)
                {
                    views = value;
                }
            }
        }

        public DatabaseEntityInfo GetEntityByPrefix(string prefix)
        {
            CreateCache();
            DatabaseEntityInfo result = null;
            // An unknown prefix gives null.
            byPrefix.TryGetValue(prefix, out result);
            return result;
        }

        public DatabaseEntityInfo GetEntityByName(string tableName)
        {
            CreateCache();
            DatabaseEntityInfo result = null;
            byName.TryGetValue(tableName, out result);
            return result;
        }

        private void CreateCache()
        {
            // Only byPrefix is checked, because byName is filled in the same step.
            if (byPrefix == null)
            {
                var size = Tables.Length + Views.Length;
                byPrefix = new Dictionary<string, DatabaseEntityInfo>(size, StringComparer.InvariantCultureIgnoreCase);
                byName = new Dictionary<string, DatabaseEntityInfo>(size, StringComparer.InvariantCultureIgnoreCase);
                Array.ForEach(tables, AddToCache);
                Array.ForEach(views, AddToCache);
            }
        }

        private void AddToCache(DatabaseEntityInfo entityInfo)
        {
            // Entities hidden from prefix search can still be found by name.
            if (entityInfo.VisibleForPrefixSearch)
            {
                byPrefix[entityInfo.Prefix] = entityInfo;
            }
            byName[entityInfo.Name] = entityInfo;
        }

        public DatabaseInfo()
        {
            // Empty arrays let CreateCache read Length before any XML has been assigned, and the
            // setters ignore null to keep this true.
            tables = new TableInfo[0];
            views = new ViewInfo[0];
        }
    }
}
