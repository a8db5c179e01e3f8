// OptimaWizards: the resource class ConfigSheet and RestoreFirmSheet read (the setting keys of the wizard's summary page:
// a new, an existing or a restored configuration database), missing from the first commit with its .resx and found under
// no other class; the strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Properties {
	internal class OptimaWizards {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.OptimaWizards", typeof(OptimaWizards));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string NEW_CONFIG {
			get { return ResourceManager.GetString("NEW_CONFIG", resourceCulture); }
		}

		internal static string EXISTS_CONFIG {
			get { return ResourceManager.GetString("EXISTS_CONFIG", resourceCulture); }
		}

		internal static string RESTORE_CONFIG {
			get { return ResourceManager.GetString("RESTORE_CONFIG", resourceCulture); }
		}
	}
}
