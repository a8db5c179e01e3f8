/*
 * Describes one index of a table in the XML schema model: its key columns, included columns,
 * clustered or nonclustered kind, and uniqueness. Each array sits in a private field. Code reads
 * it through an XmlIgnore property, and XML reads it through a string attribute property that
 * converts with helpers inherited from ColumnCollectionContainerInfo. Kind and uniqueness share a
 * single options attribute.
 */
namespace Optima.Common.DataAccess.DataBase
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlType("index")]
    [Serializable]
    public class IndexInfo : ColumnCollectionContainerInfo
    {
        public enum IndexType
        {
            Clustered,
            NonClustered
        }

        private string[] fields;
        private IndexType type;
        private bool unique;
        private string[] includedColumns;

        /// <summary>
        /// With DefaultValue(""), XmlSerializer leaves the fields attribute out whenever the
        /// converted string equals the empty default.
        /// </summary>
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("fields")]
        public string FieldsSerializable
        {
            get
            {
                return GetCollumnCollectionString(fields);
            }
            set
            {
                fields = GetCollumnCollection(value);
            }
        }

        [XmlIgnore]
        public string[] Fields
        {
            get
            {
                return fields;
            }
            set
            {
                fields = value;
            }
        }

        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("includedColumns")]
        public string IncludedColumnsSerializable
        {
            get
            {
                return GetCollumnCollectionString(includedColumns);
            }
            set
            {
                includedColumns = GetCollumnCollection(value);
            }
        }

        [XmlIgnore]
        public string[] IncludedColumns
        {
            get
            {
                return includedColumns;
            }
            set
            {
                includedColumns = value;
            }
        }

        /// <summary>
        /// Packs uniqueness and kind into one text. For example, a unique clustered index gives
        /// "UNIQUE CLUSTERED", and the constructor defaults give "NONCLUSTERED". The kind part is
        /// never empty, so this attribute never equals its default and is always written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("")]
        [XmlAttribute("options")]
        public string OptionsSerializable
        {
            get
            {
                return
                    (unique ? "UNIQUE " : string.Empty) +
                    type.ToString().ToUpper();
            }
            set
            {
                // Matching is case-sensitive. The setter only ever sets unique to true, so a value
                // without the prefix keeps whatever flag is already set.
                if (value.StartsWith("UNIQUE"))
                    unique = true;

                // Any text not ending in NONCLUSTERED, such as "UNIQUE CLUSTERED", yields
                // Clustered.
                type = value.EndsWith("NONCLUSTERED") ? IndexType.NonClustered : IndexType.Clustered;
            }
        }

        [XmlIgnore]
        public IndexType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [XmlIgnore]
        public bool Unique
        {
            get
            {
                return unique;
            }
            set
            {
                unique = value;
            }
        }

        /// <summary>
        /// Starts with empty column arrays instead of null, the NonClustered kind, and unique left
        /// false.
        /// </summary>
        public IndexInfo()
        {
            fields = new string[] { };
            type = IndexType.NonClustered;
            includedColumns = new string[] { };
        }
    }
}
