// OpEditFormResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class OpEditFormResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpEditFormResources", typeof(OpEditFormResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string FemaleWillBeAdded {
			get { return ResourceManager.GetString("FemaleWillBeAdded", resourceCulture); }
		}

		internal static string FemaleWillBeChanged {
			get { return ResourceManager.GetString("FemaleWillBeChanged", resourceCulture); }
		}

		internal static string ForbiddenCharacterInfo {
			get { return ResourceManager.GetString("ForbiddenCharacterInfo", resourceCulture); }
		}

		internal static string MaleWillBeAdded {
			get { return ResourceManager.GetString("MaleWillBeAdded", resourceCulture); }
		}

		internal static string MaleWillBeChanged {
			get { return ResourceManager.GetString("MaleWillBeChanged", resourceCulture); }
		}

		internal static string NeutralFormat {
			get { return ResourceManager.GetString("NeutralFormat", resourceCulture); }
		}

		internal static string NeutralWillBeAdded {
			get { return ResourceManager.GetString("NeutralWillBeAdded", resourceCulture); }
		}

		internal static string NeutralWillBeChanged {
			get { return ResourceManager.GetString("NeutralWillBeChanged", resourceCulture); }
		}

		internal static string Predekretowany {
			get { return ResourceManager.GetString("Predekretowany", resourceCulture); }
		}

		internal static string Preview {
			get { return ResourceManager.GetString("Preview", resourceCulture); }
		}
	}
}
