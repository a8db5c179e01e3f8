namespace Optima.Common.View.WinForms.Properties {
    /// <summary>
    ///   Klasa zasobu wyszukiwania wyesowanego przez typ itp.
    /// </summary>
    // Ta klasa ciasoo zostaa wygenerowana za pomoc klasy StronglyTypedResourceBuilder
    // klasa za pomoc narzdzia takiego jak ResGen lub Visual Studio.
    // Aby doda lub usun element member, wyedytuj plik .ResX, a nastpnie ponownie uruchom ResGen
    // z opcj /str lub ponownie utwrz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class iKsiegowosc24Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal iKsiegowosc24Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystpienie elementu ResourceManager uywane przez t klas.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources", typeof(iKsiegowosc24Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesania waciwo CurrentUICulture bieccego wtku dla wszystkich
        ///   przeszukiwa zasobw wyesowanych przez typ tej klasy zasobw.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu _no_threads_page_css.
        /// </summary>
        internal static string _no_threads_page_css {
            get {
                return ResourceManager.GetString("_no_threads_page_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu _no_threads_page_en_html.
        /// </summary>
        internal static string _no_threads_page_en_html {
            get {
                return ResourceManager.GetString("_no_threads_page_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu _no_threads_page_for_client_en_html.
        /// </summary>
        internal static string _no_threads_page_for_client_en_html {
            get {
                return ResourceManager.GetString("_no_threads_page_for_client_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu _no_threads_page_for_client_html.
        /// </summary>
        internal static string _no_threads_page_for_client_html {
            get {
                return ResourceManager.GetString("_no_threads_page_for_client_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu _no_threads_page_html.
        /// </summary>
        internal static string _no_threads_page_html {
            get {
                return ResourceManager.GetString("_no_threads_page_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_content_css.
        /// </summary>
        internal static string add_new_thread_content_css {
            get {
                return ResourceManager.GetString("add_new_thread_content_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_content_delete_attachment_en_html.
        /// </summary>
        internal static string add_new_thread_content_delete_attachment_en_html {
            get {
                return ResourceManager.GetString("add_new_thread_content_delete_attachment_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_content_delete_attachment_html.
        /// </summary>
        internal static string add_new_thread_content_delete_attachment_html {
            get {
                return ResourceManager.GetString("add_new_thread_content_delete_attachment_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_content_en_html.
        /// </summary>
        internal static string add_new_thread_content_en_html {
            get {
                return ResourceManager.GetString("add_new_thread_content_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_content_html.
        /// </summary>
        internal static string add_new_thread_content_html {
            get {
                return ResourceManager.GetString("add_new_thread_content_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_header_css.
        /// </summary>
        internal static string add_new_thread_header_css {
            get {
                return ResourceManager.GetString("add_new_thread_header_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_header_en_html.
        /// </summary>
        internal static string add_new_thread_header_en_html {
            get {
                return ResourceManager.GetString("add_new_thread_header_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_header_html.
        /// </summary>
        internal static string add_new_thread_header_html {
            get {
                return ResourceManager.GetString("add_new_thread_header_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_recipient_css.
        /// </summary>
        internal static string add_new_thread_recipient_css {
            get {
                return ResourceManager.GetString("add_new_thread_recipient_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_recipient_html.
        /// </summary>
        internal static string add_new_thread_recipient_html {
            get {
                return ResourceManager.GetString("add_new_thread_recipient_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_subject_css.
        /// </summary>
        internal static string add_new_thread_subject_css {
            get {
                return ResourceManager.GetString("add_new_thread_subject_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu add_new_thread_subject_html.
        /// </summary>
        internal static string add_new_thread_subject_html {
            get {
                return ResourceManager.GetString("add_new_thread_subject_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu AddAttachment.
        /// </summary>
        internal static string AddAttachment {
            get {
                return ResourceManager.GetString("AddAttachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu AdresEMailKlienta.
        /// </summary>
        internal static string AdresEMailKlienta {
            get {
                return ResourceManager.GetString("AdresEMailKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu CannotSetYourOwnStamp.
        /// </summary>
        internal static string CannotSetYourOwnStamp {
            get {
                return ResourceManager.GetString("CannotSetYourOwnStamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatAddNewThread_svg.
        /// </summary>
        internal static byte[] ChatAddNewThread_svg {
            get {
                object obj = ResourceManager.GetObject("ChatAddNewThread_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatClose_svg.
        /// </summary>
        internal static byte[] ChatClose_svg {
            get {
                object obj = ResourceManager.GetObject("ChatClose_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatCloseThread_svg.
        /// </summary>
        internal static byte[] ChatCloseThread_svg {
            get {
                object obj = ResourceManager.GetObject("ChatCloseThread_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatDelAttachment_svg.
        /// </summary>
        internal static byte[] ChatDelAttachment_svg {
            get {
                object obj = ResourceManager.GetObject("ChatDelAttachment_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatLogoPanel_svg.
        /// </summary>
        internal static byte[] ChatLogoPanel_svg {
            get {
                object obj = ResourceManager.GetObject("ChatLogoPanel_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatNewThreadSend_svg.
        /// </summary>
        internal static byte[] ChatNewThreadSend_svg {
            get {
                object obj = ResourceManager.GetObject("ChatNewThreadSend_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatSearchThread_svg.
        /// </summary>
        internal static byte[] ChatSearchThread_svg {
            get {
                object obj = ResourceManager.GetObject("ChatSearchThread_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatSendMessage_svg.
        /// </summary>
        internal static byte[] ChatSendMessage_svg {
            get {
                object obj = ResourceManager.GetObject("ChatSendMessage_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatUnread_svg.
        /// </summary>
        internal static byte[] ChatUnread_svg {
            get {
                object obj = ResourceManager.GetObject("ChatUnread_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany bajt[] elementu ChatUser_svg.
        /// </summary>
        internal static byte[] ChatUser_svg {
            get {
                object obj = ResourceManager.GetObject("ChatUser_svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu ConnectingToDalnerixServer.
        /// </summary>
        internal static string ConnectingToDalnerixServer {
            get {
                return ResourceManager.GetString("ConnectingToDalnerixServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu DelAttachment.
        /// </summary>
        internal static string DelAttachment {
            get {
                return ResourceManager.GetString("DelAttachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu EMail.
        /// </summary>
        internal static string EMail {
            get {
                return ResourceManager.GetString("EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu HelpUrl.
        /// </summary>
        internal static string HelpUrl {
            get {
                return ResourceManager.GetString("HelpUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu IDDalnerixTwojegoKlienta.
        /// </summary>
        internal static string IDDalnerixTwojegoKlienta {
            get {
                return ResourceManager.GetString("IDDalnerixTwojegoKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Link_Help.
        /// </summary>
        internal static string Link_Help {
            get {
                return ResourceManager.GetString("Link_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Link_Regulations.
        /// </summary>
        internal static string Link_Regulations {
            get {
                return ResourceManager.GetString("Link_Regulations", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_accounting_office_css.
        /// </summary>
        internal static string message_accounting_office_css {
            get {
                return ResourceManager.GetString("message_accounting_office_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_accounting_office_html.
        /// </summary>
        internal static string message_accounting_office_html {
            get {
                return ResourceManager.GetString("message_accounting_office_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_client_continue_css.
        /// </summary>
        internal static string message_client_continue_css {
            get {
                return ResourceManager.GetString("message_client_continue_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_client_continue_html.
        /// </summary>
        internal static string message_client_continue_html {
            get {
                return ResourceManager.GetString("message_client_continue_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_client_css.
        /// </summary>
        internal static string message_client_css {
            get {
                return ResourceManager.GetString("message_client_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_client_html.
        /// </summary>
        internal static string message_client_html {
            get {
                return ResourceManager.GetString("message_client_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_css.
        /// </summary>
        internal static string message_typingbox_css {
            get {
                return ResourceManager.GetString("message_typingbox_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_delete_attachment_en_html.
        /// </summary>
        internal static string message_typingbox_delete_attachment_en_html {
            get {
                return ResourceManager.GetString("message_typingbox_delete_attachment_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_delete_attachment_html.
        /// </summary>
        internal static string message_typingbox_delete_attachment_html {
            get {
                return ResourceManager.GetString("message_typingbox_delete_attachment_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_empty_html.
        /// </summary>
        internal static string message_typingbox_empty_html {
            get {
                return ResourceManager.GetString("message_typingbox_empty_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_en_html.
        /// </summary>
        internal static string message_typingbox_en_html {
            get {
                return ResourceManager.GetString("message_typingbox_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_html.
        /// </summary>
        internal static string message_typingbox_html {
            get {
                return ResourceManager.GetString("message_typingbox_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_thread_closed_css.
        /// </summary>
        internal static string message_typingbox_thread_closed_css {
            get {
                return ResourceManager.GetString("message_typingbox_thread_closed_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_thread_closed_en_html.
        /// </summary>
        internal static string message_typingbox_thread_closed_en_html {
            get {
                return ResourceManager.GetString("message_typingbox_thread_closed_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu message_typingbox_thread_closed_html.
        /// </summary>
        internal static string message_typingbox_thread_closed_html {
            get {
                return ResourceManager.GetString("message_typingbox_thread_closed_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_css.
        /// </summary>
        internal static string messages_toolbar_css {
            get {
                return ResourceManager.GetString("messages_toolbar_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_empty_css.
        /// </summary>
        internal static string messages_toolbar_empty_css {
            get {
                return ResourceManager.GetString("messages_toolbar_empty_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_empty_html.
        /// </summary>
        internal static string messages_toolbar_empty_html {
            get {
                return ResourceManager.GetString("messages_toolbar_empty_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_en_html.
        /// </summary>
        internal static string messages_toolbar_en_html {
            get {
                return ResourceManager.GetString("messages_toolbar_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_html.
        /// </summary>
        internal static string messages_toolbar_html {
            get {
                return ResourceManager.GetString("messages_toolbar_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu messages_toolbar_thread_closed_html.
        /// </summary>
        internal static string messages_toolbar_thread_closed_html {
            get {
                return ResourceManager.GetString("messages_toolbar_thread_closed_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu NieMoznaUsunacKlienta.
        /// </summary>
        internal static string NieMoznaUsunacKlienta {
            get {
                return ResourceManager.GetString("NieMoznaUsunacKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu SelectAttachmentFile.
        /// </summary>
        internal static string SelectAttachmentFile {
            get {
                return ResourceManager.GetString("SelectAttachmentFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu SelectAttachmentFilterAllFiles.
        /// </summary>
        internal static string SelectAttachmentFilterAllFiles {
            get {
                return ResourceManager.GetString("SelectAttachmentFilterAllFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu SSOLoginView_Logowanie_do_iKsiegowosc24.
        /// </summary>
        internal static string SSOLoginView_Logowanie_do_iKsiegowosc24 {
            get {
                return ResourceManager.GetString("SSOLoginView_Logowanie_do_iKsiegowosc24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_css.
        /// </summary>
        internal static string threads_css {
            get {
                return ResourceManager.GetString("threads_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_html.
        /// </summary>
        internal static string threads_html {
            get {
                return ResourceManager.GetString("threads_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_css.
        /// </summary>
        internal static string threads_toolbar_css {
            get {
                return ResourceManager.GetString("threads_toolbar_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_html.
        /// </summary>
        internal static string threads_toolbar_html {
            get {
                return ResourceManager.GetString("threads_toolbar_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_search_css.
        /// </summary>
        internal static string threads_toolbar_search_css {
            get {
                return ResourceManager.GetString("threads_toolbar_search_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_search_html.
        /// </summary>
        internal static string threads_toolbar_search_html {
            get {
                return ResourceManager.GetString("threads_toolbar_search_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_tabs_all_en_html.
        /// </summary>
        internal static string threads_toolbar_tabs_all_en_html {
            get {
                return ResourceManager.GetString("threads_toolbar_tabs_all_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_tabs_all_html.
        /// </summary>
        internal static string threads_toolbar_tabs_all_html {
            get {
                return ResourceManager.GetString("threads_toolbar_tabs_all_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_tabs_css.
        /// </summary>
        internal static string threads_toolbar_tabs_css {
            get {
                return ResourceManager.GetString("threads_toolbar_tabs_css", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_tabs_unread_en_html.
        /// </summary>
        internal static string threads_toolbar_tabs_unread_en_html {
            get {
                return ResourceManager.GetString("threads_toolbar_tabs_unread_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_toolbar_tabs_unread_html.
        /// </summary>
        internal static string threads_toolbar_tabs_unread_html {
            get {
                return ResourceManager.GetString("threads_toolbar_tabs_unread_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu threads_unread_html.
        /// </summary>
        internal static string threads_unread_html {
            get {
                return ResourceManager.GetString("threads_unread_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu TooBigAttachmentFile.
        /// </summary>
        internal static string TooBigAttachmentFile {
            get {
                return ResourceManager.GetString("TooBigAttachmentFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu toolbar_thread_closed_en_html.
        /// </summary>
        internal static string toolbar_thread_closed_en_html {
            get {
                return ResourceManager.GetString("toolbar_thread_closed_en_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu toolbar_thread_closed_html.
        /// </summary>
        internal static string toolbar_thread_closed_html {
            get {
                return ResourceManager.GetString("toolbar_thread_closed_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu UsunKlienta.
        /// </summary>
        internal static string UsunKlienta {
            get {
                return ResourceManager.GetString("UsunKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu You.
        /// </summary>
        internal static string You {
            get {
                return ResourceManager.GetString("You", resourceCulture);
            }
        }
    }
}
