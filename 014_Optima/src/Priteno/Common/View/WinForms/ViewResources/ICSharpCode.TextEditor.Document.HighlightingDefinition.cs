using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class HaMagFilePickerResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal HaMagFilePickerResources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.HaMagFilePickerResources", typeof(HaMagFilePickerResources));
                    resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
		}
		
		public static string DokumentyProgramuExcel {
			get {
				return ResourceManager.GetString("DokumentyProgramuExcel", resourceCulture);
			}
		}
		
		public static string DokumentyProgramuWord {
			get {
				return ResourceManager.GetString("DokumentyProgramuWord", resourceCulture);
			}
		}
		
		public static string Pliki_0 {
			get {
				return ResourceManager.GetString("Pliki_0", resourceCulture);
			}
		}
		
		public static string PlikiGraficzne {
			get {
				return ResourceManager.GetString("PlikiGraficzne", resourceCulture);
			}
		}
		
		public static string WszystkiePliki {
			get {
				return ResourceManager.GetString("WszystkiePliki", resourceCulture);
			}
		}
	}
}
