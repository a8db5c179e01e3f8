/*
 * Holds user-scoped printer settings: the path of an external PDF reader executable, an argument
 * template for it, and a PrintToMode flag. Each setting is read and written through the
 * ApplicationSettingsBase indexer under its own property name. Being user-scoped, the values can
 * be changed and saved per user.
 */
namespace QuataRel {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0" +
        ".0")]
    internal sealed partial class SettingsPrinter : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single shared instance so that calls from several threads are
        /// serialized. Default always returns this same object.
        /// </summary>
        private static SettingsPrinter defaultInstance = ((SettingsPrinter)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsPrinter())));
        
        public static SettingsPrinter Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\Foxit Software\\Foxit Reader\\FoxitReader.exe")]
        public string AcroRd32FilePath {
            get {
                // The indexer key must match a declared setting name, or the lookup fails with a
                // settings-not-found error.
                return ((string)(this["AcroRd32FilePath"]));
            }
            set {
                this["AcroRd32FilePath"] = value;
            }
        }
        
        /// <summary>
        /// The default template quotes {PdfFile} and {Printer} placeholders; this class only stores
        /// the string and substitutes nothing.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/t \"{PdfFile}\" \"{Printer}\"")]
        public string AcroRd32Parameters {
            get {
                return ((string)(this["AcroRd32Parameters"]));
            }
            set {
                this["AcroRd32Parameters"] = value;
            }
        }
        
        /// <summary>
        /// The default is false, and the stored value is cast straight to bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintToMode {
            get {
                return ((bool)(this["PrintToMode"]));
            }
            set {
                this["PrintToMode"] = value;
            }
        }
    }
}
