/*
 * One key/value pair of operator-wide global settings, written by XmlSerializer as the Key and
 * Value attributes of a single element. XmlSerializer uses the parameterless constructor when
 * reading the pair back.
 */
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public class GlobalSettingMiddleMan
    {
        private string key;
        private string val;

        public GlobalSettingMiddleMan()
        {
        }

        public GlobalSettingMiddleMan(string key, string val)
        {
            this.key = key;
            this.val = val;
        }

        [XmlAttribute("Key")]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get { return val; }
            set { val = value; }
        }
    }
}
