using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class KeyManagerLoginViewResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal KeyManagerLoginViewResources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.KeyManagerLoginViewResources", typeof(KeyManagerLoginViewResources));
                    resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static string LoginCannotBeEmpty {
			get {
				return ResourceManager.GetString("LoginCannotBeEmpty", resourceCulture);
			}
		}
		
		internal static string PasswordCannotBeEmpty {
			get {
				return ResourceManager.GetString("PasswordCannotBeEmpty", resourceCulture);
			}
		}
		
		internal static string UserDoesntHaveAccess {
			get {
				return ResourceManager.GetString("UserDoesntHaveAccess", resourceCulture);
			}
		}
		
		internal static string WrongLoginOrPassword {
			get {
				return ResourceManager.GetString("WrongLoginOrPassword", resourceCulture);
			}
		}
	}
}
