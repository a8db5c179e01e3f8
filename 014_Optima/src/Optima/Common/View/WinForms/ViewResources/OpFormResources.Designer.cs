// OpFormResources: the resource class OpForm (size hint) and OpFormPainter (caption button tooltips) read, missing from
// the first commit with its .resx; the strings come from PlaceholderResourceManager (each gives its own name while no
// .resx is embedded).
using System.ComponentModel;

namespace Optima.Common.View.WinForms.ViewResources {
	internal class OpFormResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpFormResources", typeof(OpFormResources));
				}
				return resourceMan;
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string SizeInfo {
			get { return ResourceManager.GetString("SizeInfo", resourceCulture); }
		}

		internal static string MinimizeButtonTooltip {
			get { return ResourceManager.GetString("MinimizeButtonTooltip", resourceCulture); }
		}

		internal static string MaximizeButtonToolTip {
			get { return ResourceManager.GetString("MaximizeButtonToolTip", resourceCulture); }
		}

		internal static string RestoreButtonToolTip {
			get { return ResourceManager.GetString("RestoreButtonToolTip", resourceCulture); }
		}

		internal static string HelpButtonToolTip {
			get { return ResourceManager.GetString("HelpButtonToolTip", resourceCulture); }
		}

		internal static string CloseButtonToolTip {
			get { return ResourceManager.GetString("CloseButtonToolTip", resourceCulture); }
		}
	}
}
