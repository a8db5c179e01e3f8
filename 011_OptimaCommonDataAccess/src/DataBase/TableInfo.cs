/*
 * Marks a database entity in the XML schema model as a table, serialized under the table type
 * name.
 */
namespace Optima.Common.DataAccess.DataBase
{
    using System;
    using System.Xml.Serialization;

    [XmlType("table")]
    [Serializable]
    public class TableInfo : DatabaseEntityInfo       
    {
        public override DatabaseEntityType Type
        {
            get
            {
                return DatabaseEntityType.Table;
            }
        }
    }
}
