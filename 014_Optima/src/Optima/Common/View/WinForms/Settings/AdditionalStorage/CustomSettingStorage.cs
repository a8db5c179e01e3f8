using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.Common;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    public class CustomSettingStorage
    {
        [XmlAttribute("Id")]
        public int SettingId { get; set; }

        [XmlElement("I")]
        public List<BaseStorageSetting> Settings { get; set; }
    }
}
