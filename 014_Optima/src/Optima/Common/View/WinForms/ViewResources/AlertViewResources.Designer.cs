// AlertViewResources: the resource class AlertManager reads (the alert window's HTML template and its CSS), missing from
// the first commit with its .resx; the strings come from PlaceholderResourceManager (each gives its own name while no
// .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class AlertViewResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.AlertViewResources", typeof(AlertViewResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string AlertHtml {
			get { return ResourceManager.GetString("AlertHtml", resourceCulture); }
		}

		internal static string AlertCss {
			get { return ResourceManager.GetString("AlertCss", resourceCulture); }
		}
	}
}
