using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class UserColumnFontStylesConverterResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal UserColumnFontStylesConverterResources() {
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.UserColumnFontStylesConverterResources", typeof(UserColumnFontStylesConverterResources));
                    resourceMan = temp;
				}
				return resourceMan;
			}
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static string Bold {
			get {
				return ResourceManager.GetString("Bold", resourceCulture);
			}
		}
		
		internal static string Italic {
			get {
				return ResourceManager.GetString("Italic", resourceCulture);
			}
		}
		
		internal static string Regular {
			get {
				return ResourceManager.GetString("Regular", resourceCulture);
			}
		}
		
		internal static string Strikeout {
			get {
				return ResourceManager.GetString("Strikeout", resourceCulture);
			}
		}
		
		internal static string Underline {
			get {
				return ResourceManager.GetString("Underline", resourceCulture);
			}
		}
	}
}
