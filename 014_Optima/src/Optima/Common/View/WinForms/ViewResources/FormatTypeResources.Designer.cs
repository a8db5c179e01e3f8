// FormatTypeResources: the resource class its callers read, missing from the first commit with its .resx; the
// strings come from PlaceholderResourceManager (each gives its own name while no .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class FormatTypeResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.FormatTypeResources", typeof(FormatTypeResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string Date {
			get { return ResourceManager.GetString("Date", resourceCulture); }
		}

		internal static string Decimal2 {
			get { return ResourceManager.GetString("Decimal2", resourceCulture); }
		}

		internal static string Decimal4 {
			get { return ResourceManager.GetString("Decimal4", resourceCulture); }
		}

		internal static string Email {
			get { return ResourceManager.GetString("Email", resourceCulture); }
		}

		internal static string Integer {
			get { return ResourceManager.GetString("Integer", resourceCulture); }
		}

		internal static string Note {
			get { return ResourceManager.GetString("Note", resourceCulture); }
		}

		internal static string Telephone {
			get { return ResourceManager.GetString("Telephone", resourceCulture); }
		}

		internal static string Text {
			get { return ResourceManager.GetString("Text", resourceCulture); }
		}

		internal static string WWW {
			get { return ResourceManager.GetString("WWW", resourceCulture); }
		}
	}
}
