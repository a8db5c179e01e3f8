/*
 * Common base for tables and views. Holds their columns, primary key, foreign keys and indexes as
 * read from XML, a case-insensitive lookup of columns by name, and a derived name prefix. The
 * Columns setter rebuilds the lookup whenever a non-null array is assigned, and the constructor
 * builds it for the empty array, so FindColumn always has a dictionary. Assigning null to an array
 * property is ignored, which keeps the empty arrays set by the constructor. The prefix is computed
 * on first read and then cached.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable()]
    public abstract class DatabaseEntityInfo: DatabaseExraElementInfo
    {
        private ColumnInfo[] columns;
        private PrimaryKeyInfo primaryKey;
        private ForeignKeyInfo[] foreignKeys;
        private IndexInfo[] indexes;
        private string prefix;
        private bool visibleForPrefixSearch;
        private IDictionary<string, ColumnInfo> byName;

        [XmlIgnore()]
        public abstract DatabaseEntityType Type { get; }

        [XmlElement("column")]
        public ColumnInfo[] Columns
        {
            get { return columns; }
            set
            {
                // The lookup is rebuilt only here, so replacing elements inside the returned array
                // in place does not update it.
                if (value != null)
                {
                    columns = value;
                    CacheColumns();
                }
            }
        }

        [XmlElement("primaryKey")]
        public PrimaryKeyInfo PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        [XmlElement("foreignKey")]
        public ForeignKeyInfo[] ForeignKeys
        {
            get { return foreignKeys; }
            set
            {
                if (value != null)
                {
                    foreignKeys = value;
                }
            }
        }

        [XmlElement("index")]
        public IndexInfo[] Indexes
        {
            get { return indexes; }
            set
            {
                if (value != null)
                {
                    indexes = value;
                }
            }
        }

        [XmlAttribute("visibleForPrefixSearch")]
        [DefaultValue(true)]
        public bool VisibleForPrefixSearch
        {
            get { return visibleForPrefixSearch; }
            set { visibleForPrefixSearch = value; }
        }

        [XmlIgnore()]
        public string Prefix
        {
            get 
            {
                // Cached after the first read, so later changes to PrimaryKey or Columns do not
                // change the prefix.
                return prefix ?? (prefix = this.GetPrefix());
            }
        }

        public ColumnInfo FindColumn(string columName)
        {
            ColumnInfo result;
            // The match ignores case, and an unknown name gives null; Dictionary throws on a null
            // key.
            byName.TryGetValue(columName, out result);
            return result;
        }

        public static string GetPrefix(string fieldName)
        {
            // Takes the text before the first underscore and upper-cases it, so "DkN_DkNID" gives
            // "DKN". A name without an underscore is returned whole, upper-cased.
            var prefix = fieldName.Split('_').FirstOrDefault() ?? string.Empty;
            return prefix.ToUpperInvariant();
        }

        private void CacheColumns()
        {
            byName = new Dictionary<string, ColumnInfo>(columns.Length, StringComparer.InvariantCultureIgnoreCase);
            // When two column names differ only in case, the later column replaces the earlier
            // one.
            Array.ForEach(columns, c => byName[c.Name] = c);
        }

        private string GetPrefix()
        {
            string fieldName = null;
            // The first primary-key column takes precedence over the first declared column.
            if (PrimaryKey != null)
            {
                fieldName = PrimaryKey.Columns.First();
            }
            else if (Columns != null && Columns.Length > 0)
            {
                fieldName = Columns.First().Name;
            }
            return GetPrefix(fieldName);
        }

        protected DatabaseEntityInfo()
        {
            columns = new ColumnInfo[0];
            // Built here so FindColumn works before Columns is ever assigned.
            CacheColumns();
            foreignKeys = new ForeignKeyInfo[0];
            indexes = new IndexInfo[0];
            visibleForPrefixSearch = true;
        }
    }
}
