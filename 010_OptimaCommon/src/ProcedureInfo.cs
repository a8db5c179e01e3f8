/*
 * XML-serialized description of one procedure: id, name, form flag, resource keys for its display
 * texts, license sets and contexts. The display name and description are not stored. They are read
 * from the shared resource table by key each time they are requested.
 */
using Optima.Common.Licensing;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using License = Optima.Common.Licensing.License;

namespace Optima.Common
{
	[XmlType("Procedure")]
	public class ProcedureInfo
	{
		private int _id;
		private string _name;
		private bool _isForm;
		private string _uiNameResource;
		private string _descriptionResource;
		private License _licenses;
		private License _readOnlyLicenses;
		private ContextInfo[] _contexts;

		private static readonly ResourceManager _procedureResources = new ResourceManager("Optima.Common.ViewResources.ProcedureResources", Assembly.GetExecutingAssembly());

		/// <summary>
		/// DefaultValue attributes let XmlSerializer omit a property whose value equals the
		/// default, such as Id 0 or an empty name.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute]
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		[XmlIgnore]
		public ProcedureId ProcId
		{
			get
			{
				return  (ProcedureId) Id;
			}
		}

		[XmlAttribute]
		[DefaultValue("")]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		public bool IsForm
		{
			get
			{
				return _isForm;
			}
			set
			{
				_isForm = value;
			}
		}

		[XmlIgnore]
		public string UiName
		{
			get
			{
				return GetResource(UiNameResource);
			}
		}

		[XmlAttribute]
		[DefaultValue("")]
		public string UiNameResource
		{
			get
			{
				return _uiNameResource;
			}
			set
			{
				_uiNameResource = value;
			}
		}

		[XmlIgnore]
		public string Description
		{
			get
			{
				return GetResource(DescriptionResource);
			}
		}

		[DefaultValue("")]
		[XmlAttribute]
		public string DescriptionResource
		{
			get
			{
				return _descriptionResource;
			}
			set
			{
				_descriptionResource = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(License.None)]
		public License Licenses
		{
			get
			{
				return _licenses;
			}
			set
			{
				_licenses = value;
			}
		}
		
		[XmlAttribute]
		[DefaultValue(License.None)]
		public License ReadOnlyLicenses
		{
			get
			{
				return _readOnlyLicenses;
			}
			set
			{
				_readOnlyLicenses = value;
			}
		}

		[XmlArrayItem(typeof(ContextInfo))]
		public ContextInfo[] Contexts
		{
			get
			{
				return _contexts;
			}
			set
			{
				_contexts = value;
			}
		}
		
		public ContextInfo GetContextInfo(int id)
		{
			// Returns null when no context has the given id.
			return Contexts.FirstOrDefault(c => c.ContextId == id);
		}

		public int MaxContextId
		{
			get
			{
				// Throws InvalidOperationException when Contexts is empty, as it is right after
				// construction.
				return Contexts.Max(c => c.ContextId);
			}
		}

		public static string GetResource(string resourceKey)
		{
			// A null or empty key gives an empty string without touching the resources; a key
			// missing from the table gives null.
			return string.IsNullOrEmpty(resourceKey) ? string.Empty : _procedureResources.GetString(resourceKey);
		}

		public ProcedureInfo()
		{
			_name = string.Empty;
			_uiNameResource = string.Empty;
			_descriptionResource = string.Empty;
			// Strings start empty rather than null, so they match the XML defaults and resource
			// lookups see no key.
			_contexts = new ContextInfo[] { };
		}
	}
}
