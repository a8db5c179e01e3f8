using System.ComponentModel;
using System.Xml.Serialization;

namespace Optima.Common
{
	/// <summary>
	/// Informacje dotyczące kontekstu.
	/// </summary>
	[XmlType("Context")]
	public class ContextInfo
	{
		/// <summary>
		/// ID kontekstu
		/// </summary>
		private int contextId;

		/// <summary>
		/// Nazwa kontekstu.
		/// </summary>
		private string name;

		/// <summary>
		/// Zasób tłumaczenia nazwy kontekstu.
		/// </summary>
		private string uiNameResource;

		/// <summary>
		/// ID kontekstu.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0)]
		public int ContextId
		{
			get { return contextId; }
			set { contextId = value; }
		}

		/// <summary>
		/// Nazwa kontekstu.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("")]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Graficzny interfejs użytkownika procedury (z tłumaczeniem).
		/// </summary>
		[XmlIgnore]
		public string UiName
		{
			// Reads the resource each time; nothing is cached.
			get { return ProcedureInfo.GetResource(UiNameResource); }
		}

		/// <summary>
		/// Zasób tłumaczenia nazwy kontekstu.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("")]
		public string UiNameResource
		{
			get { return uiNameResource; }
			set { uiNameResource = value; }
		}

		public ContextInfo()
		{
			// Starting values match the DefaultValue("") attributes, so unchanged strings are left
			// out of the XML.
			name = string.Empty;
			uiNameResource = string.Empty;
		}
	}
}
