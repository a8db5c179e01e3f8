/*
 * Adds free-text description and details elements to a named schema element. Both start as empty
 * strings, matching DefaultValue(""), so empty ones are left out of the XML and a missing element
 * reads back as empty rather than null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Optima.Common.DataAccess.DataBase
{
    [Serializable]
    public abstract class DatabaseExraElementInfo : DatabaseElementInfo
    {
        private string description;
        private string details;

        [XmlElement("description")]
        [DefaultValue("")]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [XmlElement("details")]
        [DefaultValue("")]
        public string Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }

        protected DatabaseExraElementInfo()
        {
            description = string.Empty;
            details = string.Empty;
        }
    }
}
