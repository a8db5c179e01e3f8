/*
 * Describes one column as read from XML, building a TypeInfo from its "type" and "definition"
 * attributes. Each setter records that its value has arrived and then calls CreateType. The type
 * is built only once both values have been set, so the XML serializer can assign them in either
 * order. Reading Type before that forces a build from whatever strings are present. FilterVisible
 * starts as true, which matches its DefaultValue attribute.
 */
using System;
using System.Xml.Serialization;
using Optima.Common.Helpers;
using System.ComponentModel;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable()]
    [XmlType("column")]
    public class ColumnInfo : DatabaseExraElementInfo
    {
        private TypeInfo type;
        private string typeSerializable;
        private bool typeSerializableSet;
        private string definitionSerializable;
        private bool definitionSerializableSet;
        private bool filterVisible;
        private int hash;

        [DefaultValue("")]
        [XmlAttributeAttribute("type")]
        public string TypeSerializable
        {
            get { return typeSerializable; }
            set 
            {
                typeSerializable = value;
                typeSerializableSet = true;
                // Does nothing until DefinitionSerializable has also been set; after that, setting
                // either value again rebuilds the type.
                CreateType(false);
            }
        }

        [XmlAttribute("filterVisible")]
        [DefaultValue(true)]
        public bool FilterVisible
        {
            get { return filterVisible; }
            set { filterVisible = value; }
        }

        [XmlAttribute("hash")]
        [DefaultValue(0)]
        public int Hash
        {
            get 
            {
                return hash;
            }
            set 
            {
                hash = value;
            }
        }


        [XmlIgnore()]
        public TypeInfo Type
        {
            get
            {
                // Builds lazily from the current strings even when only one value, or neither, has
                // been set; once built, the instance is reused.
                if (type == null)
                    CreateType(true);
                return type;
            }
        }

        [XmlAttribute("definition")]
        [DefaultValue("")]
        public string DefinitionSerializable
        {
            get { return definitionSerializable; }
            set 
            { 
                definitionSerializable = value;
                definitionSerializableSet = true;
                CreateType(false);
            }
        }

        private void CreateType(bool forceCreate)
        {
            // Null strings become empty strings, so TypeInfo never receives null from here.
            if ((typeSerializableSet && definitionSerializableSet) || forceCreate)
                type = new TypeInfo(typeSerializable ?? string.Empty, definitionSerializable ?? string.Empty);
        }

        public ColumnInfo()
        {
            typeSerializable = string.Empty;
            definitionSerializable = string.Empty;
            // XmlSerializer leaves out an attribute that equals its DefaultValue, so a missing
            // filterVisible attribute has to mean true, which this line provides.
            filterVisible = true;
        }
    }
}
