using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class OpFilterPanelResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal OpFilterPanelResources() {
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources", typeof(OpFilterPanelResources));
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
		
		internal static string CollapseSpur {
			get {
				return ResourceManager.GetString("CollapseSpur", resourceCulture);
			}
		}
		
		internal static string ExpandSpur {
			get {
				return ResourceManager.GetString("ExpandSpur", resourceCulture);
			}
		}
		
		internal static string FilterIsActive {
			get {
				return ResourceManager.GetString("FilterIsActive", resourceCulture);
			}
		}
		
		internal static string FilterIsNotActive {
			get {
				return ResourceManager.GetString("FilterIsNotActive", resourceCulture);
			}
		}
	}
}
