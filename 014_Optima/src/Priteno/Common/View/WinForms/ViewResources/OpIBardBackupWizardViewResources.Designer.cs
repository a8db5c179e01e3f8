using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.ViewResources {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class OpIBardBackupWizardViewResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal OpIBardBackupWizardViewResources() {
		}

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.ViewResources.OpIBardBackupWizardViewResources", typeof(OpIBardBackupWizardViewResources));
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
		
		internal static string IBardNotInstalled {
			get {
				return ResourceManager.GetString("IBardNotInstalled", resourceCulture);
			}
		}
		
		internal static string InstallButton {
			get {
				return ResourceManager.GetString("InstallButton", resourceCulture);
			}
		}
		
		internal static string InstallErrorText {
			get {
				return ResourceManager.GetString("InstallErrorText", resourceCulture);
			}
		}
		
		internal static string InstallNowButton {
			get {
				return ResourceManager.GetString("InstallNowButton", resourceCulture);
			}
		}
		
		internal static string LoginProgress {
			get {
				return ResourceManager.GetString("LoginProgress", resourceCulture);
			}
		}
		
		internal static string MoreServers {
			get {
				return ResourceManager.GetString("MoreServers", resourceCulture);
			}
		}
		
		internal static string SkipServerButton {
			get {
				return ResourceManager.GetString("SkipServerButton", resourceCulture);
			}
		}
	}
}
