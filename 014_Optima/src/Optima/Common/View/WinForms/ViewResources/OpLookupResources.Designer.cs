// OpLookupResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class OpLookupResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpLookupResources", typeof(OpLookupResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Account {
			get { return ResourceManager.GetString("Account", resourceCulture); }
		}

		internal static string Article {
			get { return ResourceManager.GetString("Article", resourceCulture); }
		}

		internal static string ArticleGroup {
			get { return ResourceManager.GetString("ArticleGroup", resourceCulture); }
		}

		internal static string Attribute {
			get { return ResourceManager.GetString("Attribute", resourceCulture); }
		}

		internal static string Bank {
			get { return ResourceManager.GetString("Bank", resourceCulture); }
		}

		internal static string Category {
			get { return ResourceManager.GetString("Category", resourceCulture); }
		}

		internal static string Center {
			get { return ResourceManager.GetString("Center", resourceCulture); }
		}

		internal static string City {
			get { return ResourceManager.GetString("City", resourceCulture); }
		}

		internal static string Contractor {
			get { return ResourceManager.GetString("Contractor", resourceCulture); }
		}

		internal static string ContractorGroup {
			get { return ResourceManager.GetString("ContractorGroup", resourceCulture); }
		}

		internal static string Department {
			get { return ResourceManager.GetString("Department", resourceCulture); }
		}

		internal static string Document {
			get { return ResourceManager.GetString("Document", resourceCulture); }
		}

		internal static string Employee {
			get { return ResourceManager.GetString("Employee", resourceCulture); }
		}

		internal static string Office {
			get { return ResourceManager.GetString("Office", resourceCulture); }
		}

		internal static string Operator {
			get { return ResourceManager.GetString("Operator", resourceCulture); }
		}

		internal static string Owner {
			get { return ResourceManager.GetString("Owner", resourceCulture); }
		}

		internal static string Storehouse {
			get { return ResourceManager.GetString("Storehouse", resourceCulture); }
		}
	}
}
