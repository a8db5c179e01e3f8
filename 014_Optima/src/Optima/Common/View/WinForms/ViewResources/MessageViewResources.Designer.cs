// MessageViewResources: the resource class MessageView and OpEditForm read, missing from the first commit with its .resx;
// the strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class MessageViewResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.MessageViewResources", typeof(MessageViewResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Abort {
			get { return ResourceManager.GetString("Abort", resourceCulture); }
		}

		internal static string Cancel {
			get { return ResourceManager.GetString("Cancel", resourceCulture); }
		}

		internal static string DefaultError {
			get { return ResourceManager.GetString("DefaultError", resourceCulture); }
		}

		internal static string DefaultInfo {
			get { return ResourceManager.GetString("DefaultInfo", resourceCulture); }
		}

		internal static string DefaultQuestion {
			get { return ResourceManager.GetString("DefaultQuestion", resourceCulture); }
		}

		internal static string DefaultWarning {
			get { return ResourceManager.GetString("DefaultWarning", resourceCulture); }
		}

		internal static string Help {
			get { return ResourceManager.GetString("Help", resourceCulture); }
		}

		internal static string HideDetails {
			get { return ResourceManager.GetString("HideDetails", resourceCulture); }
		}

		internal static string Ignore {
			get { return ResourceManager.GetString("Ignore", resourceCulture); }
		}

		internal static string No {
			get { return ResourceManager.GetString("No", resourceCulture); }
		}

		internal static string OK {
			get { return ResourceManager.GetString("OK", resourceCulture); }
		}

		internal static string Retry {
			get { return ResourceManager.GetString("Retry", resourceCulture); }
		}

		internal static string ShowDetails {
			get { return ResourceManager.GetString("ShowDetails", resourceCulture); }
		}

		internal static string Yes {
			get { return ResourceManager.GetString("Yes", resourceCulture); }
		}
	}
}
