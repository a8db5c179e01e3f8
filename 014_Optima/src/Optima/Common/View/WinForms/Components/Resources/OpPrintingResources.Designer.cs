namespace Optima.Common.View.WinForms.ViewResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. The .resx is not
    ///   in the sources: the names below are the ones the code reads (placeholders at run time).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OpPrintingResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal OpPrintingResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.ViewResources.OpPrintingResources", typeof(OpPrintingResources));
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }

        public static string MailSerialSender {
            get {
                return ResourceManager.GetString("MailSerialSender", resourceCulture);
            }
        }

        public static string NonPersonalizedMail {
            get {
                return ResourceManager.GetString("NonPersonalizedMail", resourceCulture);
            }
        }

        public static string PersonalizedMail {
            get {
                return ResourceManager.GetString("PersonalizedMail", resourceCulture);
            }
        }

        public static string ReportGenerator {
            get {
                return ResourceManager.GetString("ReportGenerator", resourceCulture);
            }
        }

        public static string SerialSendAll {
            get {
                return ResourceManager.GetString("SerialSendAll", resourceCulture);
            }
        }

        public static string SerialSendContractors {
            get {
                return ResourceManager.GetString("SerialSendContractors", resourceCulture);
            }
        }

        public static string SerialSendRepresentatives {
            get {
                return ResourceManager.GetString("SerialSendRepresentatives", resourceCulture);
            }
        }

        public static string SmsTemplatesConfiguration {
            get {
                return ResourceManager.GetString("SmsTemplatesConfiguration", resourceCulture);
            }
        }
    }
}
