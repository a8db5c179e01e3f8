// AttributeTypeResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class AttributeTypeResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.AttributeTypeResources", typeof(AttributeTypeResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string List {
			get { return ResourceManager.GetString("List", resourceCulture); }
		}

		internal static string SQLBRList {
			get { return ResourceManager.GetString("SQLBRList", resourceCulture); }
		}

		internal static string SQLCompany {
			get { return ResourceManager.GetString("SQLCompany", resourceCulture); }
		}

		internal static string SQLConfig {
			get { return ResourceManager.GetString("SQLConfig", resourceCulture); }
		}

		internal static string SQLList {
			get { return ResourceManager.GetString("SQLList", resourceCulture); }
		}

		internal static string Text {
			get { return ResourceManager.GetString("Text", resourceCulture); }
		}
	}
}
