/*
 * Holds one string key/value pair that XML serialization writes as attributes K and V; the
 * parameterless constructor lets XmlSerializer create instances.
 */
using System;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.Common 
{
	public class BaseStorageSetting
	{
		private string key;
		private string val;

		public BaseStorageSetting()
		{
		}

		public BaseStorageSetting( String key, String val )
		{
			this.key = key;
			this.val = val;
		}

		[XmlAttribute("K")]
		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		[XmlAttribute("V")]
		public string Value
		{
			get { return val; }
			set { val = value; }
		}
	}
}
