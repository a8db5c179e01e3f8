// OpConfigEditControlResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class OpConfigEditControlResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpConfigEditControlResources", typeof(OpConfigEditControlResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string ChangeIndicatorsQuestion {
			get { return ResourceManager.GetString("ChangeIndicatorsQuestion", resourceCulture); }
		}

		internal static string Warning {
			get { return ResourceManager.GetString("Warning", resourceCulture); }
		}
	}
}
