// DesignViewResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class DesignViewResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.DesignViewResources", typeof(DesignViewResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string AtLeastOneColumnVisible {
			get { return ResourceManager.GetString("AtLeastOneColumnVisible", resourceCulture); }
		}

		internal static string DefaultGroupCaption {
			get { return ResourceManager.GetString("DefaultGroupCaption", resourceCulture); }
		}

		internal static string FormText {
			get { return ResourceManager.GetString("FormText", resourceCulture); }
		}

		internal static string ResetQuestion {
			get { return ResourceManager.GetString("ResetQuestion", resourceCulture); }
		}

		internal static string ResetTitle {
			get { return ResourceManager.GetString("ResetTitle", resourceCulture); }
		}
	}
}
