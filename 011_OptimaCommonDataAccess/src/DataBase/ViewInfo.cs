/*
 * Same as the table entity class, but it reports DatabaseEntityType.View and is serialized under
 * the view type name.
 */
namespace Optima.Common.DataAccess.DataBase
{
    using System;
    using System.Xml.Serialization;

    [XmlType("view")]
    [Serializable]
    public class ViewInfo : DatabaseEntityInfo
    {
        public override DatabaseEntityType Type
        {
            get
            {
                return DatabaseEntityType.View;
            }
        }
    }
}
