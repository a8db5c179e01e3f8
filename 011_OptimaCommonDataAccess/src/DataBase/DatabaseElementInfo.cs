/*
 * Base of every schema element. Holds the name from the XML name attribute and orders elements by
 * it, ignoring case, so sorting an array of elements gives alphabetical order.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable]
    public abstract class DatabaseElementInfo : IComparable<DatabaseElementInfo>
    {
        private string name;

        [DefaultValue("")]
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return name;
            }
            set 
            {
                name = value;
            }
        }

        public int CompareTo(DatabaseElementInfo other)
        {
            // other must not be null; with ignoreCase set to true, "abc" and "ABC" compare as
            // equal.
            return string.Compare(Name, other.Name, true);
        }

        protected DatabaseElementInfo()
        {
            // Starts empty rather than null, matching DefaultValue(""), so an unnamed element
            // serializes without the attribute.
            name = string.Empty;
        }
    }
}
