/*
 * Describes a foreign key as read from XML: local and referenced columns stored as comma-separated
 * attributes, the referenced table, and the delete rule. The Serializable properties convert
 * between XML text and typed values using the base-class helpers and two static maps that are
 * inverses of each other. The delete rule is written in upper case, such as "SET NULL", and is
 * read regardless of case because the text is lowered before lookup.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Optima.Common.DataAccess.DataBase
{
    [System.Serializable()]
    [XmlType("foreignKey")]
    public class ForeignKeyInfo : ColumnCollectionContainerInfo
    {
        public enum DeleteOptionEnum
        {
            None = 0,
            SetNull = 1,
            SetDefault = 2,
            Cascade = 3
        }
        private static readonly IDictionary<string, DeleteOptionEnum> stringToDeleteOption;
        private static readonly IDictionary<DeleteOptionEnum, string> deleteOptionToString;
        private string[] referenceColumns;
        private string referenceTable;
        private DeleteOptionEnum deleteOption;
        private string[] localColumns;

        [XmlAttribute("localColumns")]
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string LocalColumsSerializable
        {
            get { return GetCollumnCollectionString(LocalColumns); }
            // LocalColumns has a private setter, so from outside the class this attribute is the
            // only way to set local columns.
            set { LocalColumns = GetCollumnCollection(value); }
        }

        [XmlIgnore()]
        public string[] LocalColumns
        {
            get { return localColumns; }
            private set { localColumns = value; }
        }

        [XmlAttribute("refColumns")]
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ReferenceColumnsSerializable
        {
            get { return GetCollumnCollectionString(referenceColumns); }
            set { referenceColumns = GetCollumnCollection(value); }
        }

        [XmlIgnore()]
        public string[] ReferenceColumns
        {
            get { return referenceColumns; }
            set { referenceColumns = value; }
        }

        [XmlAttribute("refTable")]
        [DefaultValue("")]
        public string ReferenceTable
        {
            get { return referenceTable; }
            set { referenceTable = value; }
        }

        /// <summary>
        /// The default "NONE" is exactly what the getter writes for None, so the attribute is left
        /// out in that case.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute("deleteOption")]
        [DefaultValue("NONE")]
        public string DeleteOptionSerializable
        {
            // Every named enum member has an entry; an integer cast to the enum outside those four
            // throws KeyNotFoundException.
            get { return deleteOptionToString[deleteOption].ToUpperInvariant(); }
            // Lowering makes "CASCADE" and "Cascade" both map to Cascade; null, or text other than
            // the four names, throws.
            set { deleteOption = stringToDeleteOption[value.ToLowerInvariant()]; }
        }

        [DefaultValue(DeleteOptionEnum.None)]
        public DeleteOptionEnum DeleteOption
        {
            get { return deleteOption; }
            set { deleteOption = value; }
        }

        public ForeignKeyInfo()
        {
            // deleteOption keeps its zero value, None.
            referenceColumns = new string[0];
            referenceTable = string.Empty;
            localColumns = new string[0];
        }

        static ForeignKeyInfo()
        {
            stringToDeleteOption = new Dictionary<string, DeleteOptionEnum>
                                       {
                                           {"none", DeleteOptionEnum.None},
                                           {"set null", DeleteOptionEnum.SetNull},
                                           {"set default", DeleteOptionEnum.SetDefault},
                                           {"cascade", DeleteOptionEnum.Cascade}
                                       };
            // Inversion works because each of the four keys maps to a different enum value, for
            // example SetNull back to "set null".
            deleteOptionToString = stringToDeleteOption.ToDictionary(o => o.Value, o => o.Key);
        }
    }
}
