/*
 * Describes a table's primary key in the XML schema model as an array of column names. Code reads
 * it through Columns, and XML reads it as the columns attribute, converted by helpers inherited
 * from ColumnCollectionContainerInfo.
 */
namespace Optima.Common.DataAccess.DataBase
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [XmlType("primaryKey")]
    [Serializable]
    public class PrimaryKeyInfo : ColumnCollectionContainerInfo
    {
        private string[] columns;
        
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("columns")]
        public string ColumsSerializable
        {
            get
            {
                return GetCollumnCollectionString(columns);
            }
            set
            {
                columns = GetCollumnCollection(value);
            }
        }

        [XmlIgnore]
        public string[] Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = value;
            }
        }

        /// <summary>
        /// Starts with an empty array rather than null.
        /// </summary>
        public PrimaryKeyInfo()
        {
            columns = new string[] { };
        }
    }

}
