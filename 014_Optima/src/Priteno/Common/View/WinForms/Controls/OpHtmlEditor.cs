/*
 * Edits an HTML fragment in three tabs that are kept in step: a visual designer (opHtmlDesigner1),
 * a source view (htmlTextArea) and a browser preview. Source text reaches the designer through
 * htmlTextArea_Validating and LoadStateFromHTML. They parse the text as XML, swap each object or
 * iframe element for a PNG placeholder file in the temp directory, and load the result. Designer
 * edits come back on Leave through GetHtmlTextFromRichEdit and GetHtmlFromRTF, whose WriteRTF
 * indents the markup and puts the saved object markup back where the placeholders were. Both
 * directions share prevText, currentText, htmlErrorDescription, isLoadState and the image and
 * object dictionaries, and placeholder files are deleted on dispose.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Optima.Common.Messages;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Infrastructure.HtmlEditor;
using Priteno.Common.View.WinForms.Properties;
using Optima.Common.Helpers;
using Priteno.Common.View.WinForms;
using DevExpress.XtraRichEdit;
using DevExpress.Office.Services;
using System.Text.RegularExpressions;
using DevExpress.XtraTab;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpForm = Optima.Common.View.WinForms.OpForm;
using IEditValueControl = Optima.Common.View.WinForms.Controls.IEditValueControl;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using InsertObjectFromURL = Optima.Common.View.WinForms.Controls.Infrastructure.HtmlEditor.InsertObjectFromURL;
using OpTabControl = Optima.Common.View.WinForms.Controls.OpTabControl;
using OpTabPage = Optima.Common.View.WinForms.Controls.OpTabPage;
using OpUserControl = Optima.Common.View.WinForms.OpUserControl;
using SyntaxHighlightModule = Optima.Common.View.WinForms.Controls.SyntaxHighlightModule;
namespace Priteno.Common.View.WinForms.Controls {
    /// <summary>
    /// Exposes the HTML both as Text, which is regenerated from the designer, and as EditValue,
    /// which is the source view's text, and raises EditValueChanged whenever either view pushes
    /// content into the other.
    /// </summary>
    [ToolboxItem(true)]
    public class OpHtmlEditor : OpUserControl, IEditValueControl, IEditValueView, Optima.Common.INamedValue, IReadOnlySupport {
        /// <summary>
        /// Czy edytor HTML włączony
        /// </summary>
        private bool useEditor = true;
        /// <summary>
        /// Maps an image URI to the size it had right after it was inserted through the insert
        /// dialog, so WriteRTF can leave out width and height for images the user has not resized.
        /// </summary>
        private Dictionary<string, SizeF> imageOriginalSize = new Dictionary<string, SizeF>();
        /// <summary>
        /// Maps an img src to its alt text, filled while HTML is loaded; WriteRTF writes these
        /// values back into alt attributes.
        /// </summary>
        public Dictionary<string, string> altTextForImages = new Dictionary<string, string>();
        /// <summary>
        /// Maps a placeholder PNG path to the markup it stands for. Keys are built from the
        /// lowercased temp directory plus a lowercase GUID name, so the lowercased lookup in
        /// WriteRTF matches them.
        /// </summary>
        public Dictionary<string, string> embeddedObject = new Dictionary<string, string>();
        /// <summary>
        /// Lowercased here so that placeholder paths built from it equal their own ToLower() form.
        /// </summary>
        private string imagesTempDirectory = null;
        /// <summary>
        /// Starts false and is set true by the first LoadStateFromHTML or GetHtmlTextFromRichEdit
        /// call; while it is false, a parse failure in LoadStateFromHTML shows a warning and
        /// switches to the source tab.
        /// </summary>
        private bool isLoadState = false;
        /// <summary>
        /// The source text last pushed into or written from the designer; validation compares
        /// against it to skip reloading unchanged text.
        /// </summary>
        private string prevText = "";
        /// <summary>
        /// False after a failed load or when the designer is switched back on, which forces the
        /// next validation to reload even if the text is unchanged.
        /// </summary>
        private bool prevTextAssigmentWasSuccesfull = true;
        /// <summary>
        /// Non-empty when the last load failed to parse, and then holds that raw HTML;
        /// GetHtmlTextFromRichEdit returns it instead of the designer's output until the designer
        /// is modified.
        /// </summary>
        private string htmlErrorDescription = "";
        /// <summary>
        /// The last value handed out by the Text getter or accepted by its setter; the setter skips
        /// reloading when the new value equals it.
        /// </summary>
        private string currentText = "";

        /// <summary>
        /// Keys into the inherited Events list for the two change events.
        /// </summary>
        private static readonly object EditValueChangedEvent = new object();
        private static readonly object AfterEditValueChangedEvent = new object();

        private System.ComponentModel.IContainer components = null;
        private OpTabControl opTabControl1;
        private OpTabPage uxHtmlTabPage;
        private OpTabPage uxDesignerTapPage;
        private OpTabPage uxPreviewTabPage;
        private OpWebBrowser htmlDocViewerOfCurrentDocument;
        private OpHtmlDesigner opHtmlDesigner1;
        private OpRichEditControl htmlTextArea;

        /// <summary>
        /// Wires Validating so leaving the source view pushes its text into the designer, and
        /// Disposed so placeholder files are removed.
        /// </summary>
        public OpHtmlEditor() {
            InitializeComponent();

            imagesTempDirectory = PathHelper.GetTempPathWithCreateIfDoesNotExist().ToLower();
            htmlTextArea.Validating += htmlTextArea_Validating;
            Disposed += OpHtmlEditor_Disposed;
        }

        /// <summary>
        /// Włączenie/wyłączenie edytora HTML
        /// </summary>
        /// <param name="use"></param>
        public void UseHmlEditor(bool use)
        {
            // Acts only on a real change. While the designer is off, the conversion methods return
            // their input unchanged and LoadStateFromHTML does nothing.
            if (useEditor != use)
            {
                useEditor = use;
                uxDesignerTapPage.PageVisible = useEditor;
                if (useEditor){
                    // Clearing the flag makes the call below reload the designer from the current
                    // source even though prevText already equals it; null arguments mean no
                    // CancelEventArgs is touched.
                    prevTextAssigmentWasSuccesfull = false;
                    htmlTextArea_Validating(null,null);
                }
            }
        }

        void OpHtmlEditor_Disposed(object sender, System.EventArgs e) {
            // Deletes the placeholder PNG files listed in embeddedObject.
            RemoveAllTempFiles();
        }

        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // Subscribed in OnLoad rather than the constructor, together with the designer's
            // insert-object menu item.
            opHtmlDesigner1.Leave += opHtmlDesigner1_Leave;
            opHtmlDesigner1.AddMenuItemInsertObject().ItemClick += OpHtmlEditor_ItemClick;

            
            var ShablonHTML = new SyntaxHighlightModule(htmlTextArea);

        }

        void OpHtmlEditor_ItemClick(object sender, ItemClickEventArgs e) {
            // The cast assumes the hosting form is an OpForm; its Context and ViewManager drive
            // the modal dialog.
            var form = (OpForm)FindForm();
            var objectWindow = new InsertObjectFromURL(form.Context);

            objectWindow.ItemAccept += objectWindow_ItemAccept;
            objectWindow.Disposed += objectWindow_Disposed;
            form.ViewManager.ShowModal(form,objectWindow);
        }

        /// <summary>
        /// Returns focus to the designer after the dialog closes, first to its inner rich-edit
        /// control and then to the designer itself.
        /// </summary>
        void objectWindow_Disposed(object sender, System.EventArgs e) {
            opHtmlDesigner1.InnerControl.Focus();
            opHtmlDesigner1.Focus();
        }

        void objectWindow_ItemAccept(object sender, EventArgs e) {
            var win = (InsertObjectFromURL)sender;
            // An image is inserted from its URL directly; anything else is stored as markup behind
            // a placeholder image.
            if (win.SelectedItemType == InsertObjectFromURL.ItemType.Image) {
                //dodawanie nowego obrazka do dokumentu
                string imageUrl = win.ItemValue;

                // BeginUpdate and EndUpdate group the insertion into one document update before
                // the control is redrawn.
                opHtmlDesigner1.InnerControl.Document.BeginUpdate();
                DocumentImageSource dis = DocumentImageSource.FromUri(imageUrl,opHtmlDesigner1.InnerControl);
                DocumentImage image = opHtmlDesigner1.InnerControl.Document.Images.Insert(opHtmlDesigner1.InnerControl.Document.CaretPosition, dis);
                opHtmlDesigner1.InnerControl.Document.EndUpdate();
                opHtmlDesigner1.InnerControl.Refresh();

                //zapamietujemy rozmiar
                ReadOnlyDocumentImageCollection images = opHtmlDesigner1.InnerControl.Document.Images.Get(opHtmlDesigner1.InnerControl.Document.Range);
                // Every image whose URI equals the new URL has its current size recorded, so with
                // duplicates the last one wins.
                foreach (DocumentImage c in images) {
                    if (c.Uri == imageUrl) {
                        if (imageOriginalSize.ContainsKey(imageUrl))
                            imageOriginalSize[imageUrl] = c.Size;
                        else
                            imageOriginalSize.Add(imageUrl,c.Size);
                    }
                }
                // Marking the designer modified and calling the Leave handler directly rewrites
                // the source view at once, without waiting for focus to leave.
                opHtmlDesigner1.Modified = true;
                opHtmlDesigner1_Leave(null,null);
            }
            else {
                //dodanie nowego object
                string objectText = win.ItemValue;

                // A fresh GUID file name keeps each placeholder path distinct, so the Add into
                // embeddedObject below does not meet an existing key.
                string imageName = Guid.NewGuid().ToString()+".png";
                string imageUrl = Path.Combine(imagesTempDirectory,imageName);

                // The placeholder picture comes from the resource image "osadzony" and is written
                // as a PNG file; the file stays on disk until RemoveAllTempFiles.
                Image img = ResourceManager.GetImage("osadzony");
                img.Save(imageUrl, System.Drawing.Imaging.ImageFormat.Png);
                img.Dispose();

                //zapamietujemy tekst object
                embeddedObject.Add(imageUrl,objectText);

                // The placeholder is inserted at the caret by URI; WriteRTF later recognises that
                // URI and writes objectText in its place.
                DocumentImageSource dis = DocumentImageSource.FromUri(imageUrl, opHtmlDesigner1.InnerControl);
                // Insert an image to the document.
                DocumentImage image1 = opHtmlDesigner1.InnerControl.Document.Images.Insert(opHtmlDesigner1.InnerControl.Document.CaretPosition, dis);

                opHtmlDesigner1.Focus();

                opHtmlDesigner1.Modified = true;
                opHtmlDesigner1_Leave(null, null);
            }
        }
        /// <summary>
        /// Przepisanie wartości z HTML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void htmlTextArea_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // A reload happens only when the source text differs from prevText or the last attempt
            // failed; EditValueChanged is raised only after a reload, while TextChanged is raised
            // on every successful pass.
            try
            {
                if (prevText != htmlTextArea.Text || prevTextAssigmentWasSuccesfull == false)
                {
                    prevText = htmlTextArea.Text;
                    LoadStateFromHTML(htmlTextArea.Text);
                    OnEditValueChanged();
                }
                prevTextAssigmentWasSuccesfull = true;
                OnTextChanged(EventArgs.Empty);
            }
            catch
            {
                //po nieudanej próbie wczytania html
                prevTextAssigmentWasSuccesfull = false;
                // e is null when the method is called directly from UseHmlEditor or EditValue.
                if (e != null)
                    e.Cancel = true;
                // Shows the source tab so the user sees the text that failed.
                opTabControl1.SelectedTabPage = uxHtmlTabPage;
                
                var form = (OpForm)FindForm();
                form.ViewManager.ShowMessage(MessageType.Error, Priteno.Common.View.WinForms.Properties.Resources.OpHtmlEditor_Nieprawidlowa_skladnia_HTML);
            }
        }

        /// <summary>
        /// Zaktualizowanie widoku HTML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void opHtmlDesigner1_Leave(object sender, System.EventArgs e)
        {
            // Does nothing unless the designer reports changes.
            if (opHtmlDesigner1.Modified)
            {
                string innerBodyHtml = GetHtmlFromRTF(GetHtmlTextFromRichEdit());
                // prevText is set before the source view is filled, so a later validation of that
                // unchanged source does not load it back into the designer.
                prevText = innerBodyHtml;
                htmlTextArea.Text = innerBodyHtml;
                OnTextChanged(System.EventArgs.Empty);
                OnEditValueChanged();
            }
        }

        private string GetHtmlTextFromRichEdit()
        {
            // With the designer off, the source view is the only content and is returned as it is.
            if (!useEditor)
                return htmlTextArea.Text;

            // From here on, parse failures in LoadStateFromHTML no longer show their warning.
            isLoadState = true;
            if (opHtmlDesigner1.InnerControl.Document.IsEmpty)
                return "";
            // While the designer is untouched after a failed load, the stored raw HTML is returned
            // so the designer's rendering of broken markup does not replace it; any edit clears
            // the stored error.
            if (!opHtmlDesigner1.InnerControl.Modified)
            {
                if (htmlErrorDescription.Length > 0)
                    return htmlErrorDescription;
            }
            else
                htmlErrorDescription = "";
            MemoryStream ms = new MemoryStream();
            // Registers the image URI provider in the URI provider service.
            IUriProviderService uriProviderService = (IUriProviderService)opHtmlDesigner1.InnerControl.GetService(typeof(IUriProviderService));
            if (uriProviderService != null)
                uriProviderService.RegisterProvider(new ImageUriProvider());



            // The designer saves its document as HTML into memory; the stream is rewound before it
            // is read back as a string.
            opHtmlDesigner1.InnerControl.SaveDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Html);
            ms.Position = 0;
            StreamReader reader = new StreamReader(ms);
            string output = reader.ReadToEnd();// get stream as a string

            if (!String.IsNullOrEmpty(output))
            {
                //zamiana 
                output = output.Replace("&oacute;","ó");
                // Strips control characters 0x00–0x08, 0x0B, 0x0C and 0x0E–0x19, which XmlDocument
                // rejects, while tab, line feed and carriage return stay; GetHtmlFromRTF parses
                // this output next.
                Regex regex = new Regex("[\\x00-\\x08\\x0B\\x0C\\x0E-\\x19]", RegexOptions.IgnoreCase);
                output = regex.Replace(output, string.Empty);
            }
            return output;
        }

        /// <summary>
        /// Przepisanie węzłów HTML do edytora; osadzone obiekty zastępowane są obrazkiem
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="node"></param>
        [Localizable(false)]
        private void WriteChilds(StringBuilder sb, XmlNode node)
        {
            // Serialises the children of a parsed node back to flat HTML, recursing into each one.
            // Empty elements are written self-closing, and attribute and text values are written
            // unescaped. For example, <p>a<br/></p> comes out as <p>a<br/></p>, and <img src="x"
            // alt="y"/> comes out as <img src="x" alt="y" />.
            foreach (XmlNode child in node.ChildNodes)
            {
                // Computed before the whitespace check; a text node counts as having content when
                // its value is non-empty, so its value is written after the recursion.
                bool hasChild = child.HasChildNodes || !String.IsNullOrEmpty(child.Value);

                if (child.NodeType == XmlNodeType.Whitespace)
                    continue;
                // An object or iframe, matched case-insensitively, is replaced whole by an img
                // pointing at a new placeholder PNG. Its subtree is not walked, and its OuterXml
                // keeps the escaped ampersands that GetHtmlFromRTF turns back at the end.
                if (child != null && child.Name != null && (child.Name.ToLower() == "object" || child.Name.ToLower() == "iframe"))
                {
                    string placeholderName = Guid.NewGuid().ToString() + ".png";
                    string placeholderPath = Path.Combine(imagesTempDirectory, placeholderName);
                    Image placeholder = ResourceManager.GetImage("osadzony");
                    placeholder.Save(placeholderPath, System.Drawing.Imaging.ImageFormat.Png);
                    placeholder.Dispose();

                    //zapamietujemy kod obiektu
                    embeddedObject.Add(placeholderPath, child.OuterXml);
                    sb.Append("<img src=\"" + placeholderPath + "\" />");
                    continue;
                }

                if (child.NodeType == XmlNodeType.Element)
                {
                    sb.Append("<");
                    sb.Append(child.Name);
                }
                // For a text node Attributes is null, so only elements reach this branch.
                if (child.Attributes != null && child.Attributes.Count > 0)
                {
                    sb.Append(" ");
                    foreach (XmlAttribute attr in child.Attributes)
                    {
                        sb.Append(attr.Name);
                        sb.Append("=\"");
                        sb.Append(attr.Value);
                        sb.Append("\"");
                        sb.Append(" ");
                    }
                }
                if (child.NodeType == XmlNodeType.Element)
                    sb.Append(hasChild ? ">" : "/>");

                WriteChilds(sb, child);

                if (hasChild)
                {
                    sb.Append(child.Value);
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        sb.Append("</");
                        sb.Append(child.Name);
                        sb.Append(">");
                    }
                }
            }
        }

        /// <summary>
        /// Czy kod HTML zawiera błąd
        /// </summary>
        public bool IsHtmlError
        {
            // True while htmlErrorDescription holds raw HTML from a failed parse.
            get { return htmlErrorDescription.Length > 0; }
        }

        /// <summary>
        /// Wczytanie HTML do edytora wizualnego
        /// </summary>
        /// <param name="value"></param>
        private void LoadStateFromHTML(string value) {
            // Nothing is loaded while the designer is turned off.
            if (!useEditor)
                return;
            XmlDocument doc = new XmlDocument();

            
            // XmlDocument does not know HTML entities such as &nbsp;, so every ampersand is
            // escaped before parsing. "&nbsp;" becomes "&amp;nbsp;", is read back as the text
            // "&nbsp;" and is written out unchanged.
            string t = value.Replace("&", "&amp;");
            // XML needs closed tags, so only this exact lowercase spelling of the line break is
            // rewritten; other unclosed HTML tags make LoadXml throw.
            t = t.Replace("<br>", "<br/>");
            try
            {
                // The body wrapper gives fragments a single root: "a<b>c</b>" parses, while "<p>x"
                // throws and falls into the catch.
                doc.LoadXml("<body>" + t + "</body>");
                GetAltTextForImages(doc.FirstChild);
                StringBuilder html = new StringBuilder();
                
                // Writes only the wrapper's children, so the added body tag does not reach the
                // designer.
                WriteChilds(html, doc.FirstChild);
                // Turns any remaining "&amp;" into a bare ampersand.
                html.Replace("&amp;", "&");
                t = html.ToString();
                htmlErrorDescription = "";
            }
            catch(Exception e){
                // Warns and shows the source tab only before isLoadState has been set; in every
                // case the raw text is loaded as it is and kept as the error description.
                if (!isLoadState)
                {
                    var form = (OpForm)FindForm();
                    form.ViewManager.ShowMessage(MessageType.Warning, Priteno.Common.View.WinForms.Properties.Resources.OpHtmlEditor_Kod_HTML_jest_niepoprawny, "", "", "", e.Message);
                    opTabControl1.SelectedTabPage = uxHtmlTabPage;
                }
                t = value;
                htmlErrorDescription = t;
            }
            if (!isLoadState)
                isLoadState = true;

            // The HTML is encoded as UTF-8 into a memory stream and loaded in HTML format, after
            // the designer's existing text is cleared.
            MemoryStream ms = new MemoryStream();
            byte[] rtfByteArray = System.Text.Encoding.UTF8.GetBytes(t);
            ms.Write(rtfByteArray, 0, rtfByteArray.Length);
            ms.Position = 0;
            opHtmlDesigner1.InnerControl.Text = "";
            opHtmlDesigner1.InnerControl.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Html);
            ms.Dispose();
        }
        private void GetAltTextForImages(XmlNode node)
        {
            // Walks the whole tree recursively; only img elements carrying both src and alt are
            // recorded, and a later image with the same src overwrites the earlier alt.
            if (node == null)
                return;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child != null && child.Name != null && child.Name.ToLower() == "img")
                {
                    if (child.Attributes != null)
                    {
                        if (child.Attributes["src"] != null && child.Attributes["alt"] != null)
                        {
                            string url = child.Attributes["src"].Value;
                            string alt = child.Attributes["alt"].Value;
                            if (altTextForImages.ContainsKey(url))
                                altTextForImages[url] = alt;
                            else
                                altTextForImages.Add(url, alt);
                        }
                    }
                }
                GetAltTextForImages(child);
            }

        }
        /// <summary>
        /// Usuwanie niektórych plików zapisanych do katalogu tymczasowego podczas pracy edytora
        /// </summary>
        private void RemoveAllTempFiles()
        {
            // Deletes the file behind each placeholder key, ignoring failures so that one locked
            // or missing file does not stop the rest; the map is cleared afterwards.
            foreach (KeyValuePair<string,string> item in embeddedObject)
            {
                try
                {
                    FileInfo infoPlik = new FileInfo(item.Key);
                    infoPlik.Delete();
                }
                catch (Exception) { }
            }
            embeddedObject.Clear();
        }

        public void ForceTextValidation() {
        }

        [Bindable(true)]
        public override string Text {
            get {
                // Each read rebuilds the value from the designer, so it reflects designer edits
                // even before the source view has been updated.
                currentText = GetHtmlFromRTF(GetHtmlTextFromRichEdit());
                
                //odwrócenie zamiany w kodzie '\r','\n' na ''
                if (useEditor)
                {
                    // Strips carriage returns, line feeds and tabs, which removes the "\r\n" and
                    // "\t" indentation that WriteRTF adds, along with any such characters in the
                    // content.
                    currentText = currentText.Replace("\r", "");
                    currentText = currentText.Replace("\n", "");
                    currentText = currentText.Replace("\t", "");
                }
                return currentText;
            }
            set {
                // Null or empty clears both views and both cached texts.
                if (String.IsNullOrEmpty(value))
                {
                    opHtmlDesigner1.InnerControl.Text = "";
                    htmlTextArea.Text = String.Empty;
                    currentText = "";
                    prevText = "";
                }
                else
                {
                    // A value equal to the last one read or written is not reloaded, so reading
                    // Text and writing it back is cheap.
                    if (value != currentText)
                    {
                        currentText = value;
                        LoadStateFromHTML(value);
                        // Formatted after the load, so WriteRTF sees the images the designer now
                        // holds when it compares sizes.
                        prevText = GetHtmlFromRTF(value);
                        htmlTextArea.Text = prevText;
                    }
                }
                // TextChanged is raised on every assignment, even when nothing was reloaded.
                OnTextChanged(EventArgs.Empty);
            }
        }

        [Localizable(false)]
        private string GetHtmlFromRTF(string t)
        {
            // Passes the text through untouched while the designer is off.
            if (!useEditor)
                return t;

            XmlDocument doc = new XmlDocument();
            // Keeping whitespace makes whitespace-only text become Whitespace nodes, which
            // WriteRTF skips, so the indentation it writes is not doubled.
            doc.PreserveWhitespace = true;
            
            t = t.Replace("&", "&amp;");
            t = t.Replace("<br>","<br/>");



            try
            {
                // Wrapped in an html root so fragments parse; if parsing fails, the ampersand
                // escaping is undone and the text is returned unformatted.
                doc.LoadXml("<html>" + t + "</html>");
            }
            catch
            {
                return t.Replace("&amp;", "&");
            }
            StringBuilder html = new StringBuilder();

            string spacePart = "";

            XmlNode element = doc.FirstChild;
            // When the first child of the wrapper is a body element, formatting starts at the body
            // so that only its children are written.
            if (element != null && element.FirstChild != null && element.FirstChild.Name != null && element.FirstChild.Name.ToLower() == "body")
                element = element.FirstChild;

            // Starting with an empty prefix, "<body><p>x</p></body>" becomes "<p>\r\n\tx\r\n</p>";
            // after the first top-level node the prefix is "\r\n", so later siblings start on new
            // lines.
            WriteRTF(spacePart, html, element);

            html = html.Replace("&amp;", "&");

            return html.ToString();
        }
        [Localizable(false)]
        private void WriteRTF(string prefix, StringBuilder sb, XmlNode node)
        {
            // The designer's current images are used below to compare each img's present size with
            // its recorded original size.
            ReadOnlyDocumentImageCollection imagess = opHtmlDesigner1.InnerControl.Document.Images.Get(opHtmlDesigner1.InnerControl.Document.Range);
            foreach (XmlNode child in node.ChildNodes)
            {
                bool hasChild = true;
                if (child.HasChildNodes || !String.IsNullOrEmpty(child.Value))
                    hasChild = true;
                else
                    hasChild = false;

                if (child.NodeType == XmlNodeType.Whitespace)
                    continue;
                // An img whose src resolves to a placeholder path is replaced by the object markup
                // stored for it.
                if (child != null && child.Name != null && child.Name.ToLower() == "img")
                {
                    if (child.Attributes != null)
                    {
                        string source = child.Attributes["src"].Value;
                        try
                        {
                            // Percent-decoding is tried first; a src containing a stray % makes it
                            // throw, and the raw value is kept.
                            source = Uri.UnescapeDataString(source);
                        }
                        catch //zdarza sie ze zawiera w ciagu % w zwiazku z czym jest wyjatek
                        {
                        }
                        if (source.Length > 8 && source.Substring(0, 8).ToLower() == "file:///")
                        {
                            source = source.Substring(8);

                        }

                        source = source.Replace('/', '\\');

                        // Only a placeholder, whose lowercased path is a key in embeddedObject, is
                        // put back as its markup; any other image is written as it is.
                        if (source != null && embeddedObject.ContainsKey(source.ToLower()))
                        {
                            sb.Append(embeddedObject[source.ToLower()]);
                            continue;
                        }
                    }
                }

                // Each node, text included, starts with the current prefix of line break and tabs.
                sb.Append(prefix);
                if (child.NodeType == XmlNodeType.Element)
                {
                    sb.Append("<");
                    sb.Append(child.Name);
                }
                if (child.Attributes != null && child.Attributes.Count > 0)
                {
                    sb.Append(" ");
                    bool noChangeWidthHeight=false;
                    string altText = "";
                    // For an img, designer images with the same URI decide whether width and
                    // height can be dropped and which alt text applies.
                    if (child.Name.ToLower() == "img")
                        foreach (DocumentImage img in imagess)
                        {
                            if (img.Uri == child.Attributes["src"].Value)
                            {
                                if (imageOriginalSize.ContainsKey(img.Uri))
                                {
                                    if (img.Size.Width == imageOriginalSize[img.Uri].Width && img.Size.Height == imageOriginalSize[img.Uri].Height)
                                        noChangeWidthHeight = true;
                                }
                                if (altTextForImages.ContainsKey(child.Attributes["src"].Value))
                                    altText = altTextForImages[img.Uri];
                            }
                        }
                    foreach (XmlAttribute attr in child.Attributes)
                    {
                        // The style attribute is replaced by its normalised form, which is either
                        // empty or a complete style="…" with a trailing space.
                        if (attr.Name.ToLower() == "style")
                        {
                            sb.Append(NormSpacingInStyle(child.Name, attr.Value));
                            continue;
                        }
                        if (noChangeWidthHeight)
                        {
                            
                            if (attr.Name.ToLower() == "width" || attr.Name.ToLower() == "height")
                                continue;
                        }
                        // An alt attribute is written only when alt text was recorded for this
                        // src, and then with the recorded value.
                        if (attr.Name.ToLower() == "alt")
                        {
                            if (altText.Length == 0)
                                continue;
                            attr.Value = altText;
                        }
                        sb.Append(attr.Name);
                        sb.Append("=\"");
                        sb.Append(attr.Value);
                        sb.Append("\"");
                        sb.Append(" ");
                    }
                }
                if (child.NodeType == XmlNodeType.Element)
                {
                    if (hasChild)
                        sb.Append(">");
                    else
                        sb.Append("/>");
                }
                // Below the top level every child and closing tag starts a new line, and each
                // level of depth adds one tab.
                if (prefix == "")
                    prefix = "\r\n";
                WriteRTF(prefix + "\t", sb, child);
                if (hasChild)
                {
                    sb.Append(child.Value);
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        sb.Append(prefix);
                        sb.Append("</");
                        sb.Append(child.Name);
                        sb.Append(">");
                    }
                }
            }
        }

        [Localizable(false)]
        private string NormSpacingInStyle(string childName, string value)
        {
            // Parses "name:value" pairs split on ';', keeping names and values verbatim. Pieces
            // with no colon are dropped, and a property named twice makes Dictionary.Add throw.
            // For a span, "text-indent:0pt;font-weight:bold;color:#000000" yields
            // style="font-weight:bold".
            string[] styles = value.Split(new char[] { ';' });
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (string style in styles)
            {
                if (String.IsNullOrEmpty(style))
                {
                    continue;
                }
                string[] keysValues = style.Split(new char[] { ':' }, 2);
                if (keysValues.Length < 2)
                    continue;
                dictionary.Add(keysValues[0], keysValues[1]);
            }

            RemoveDefaultValueStyle(dictionary, "text-indent", "0pt");
            RemoveDefaultValueStyle(dictionary, "font-weight", "normal");
            RemoveDefaultValueStyle(dictionary, "font-style", "normal");
            // Black text and a transparent background are treated as defaults only on span
            // elements.
            if (childName.ToLower() == "span")
            {
                RemoveDefaultValueStyle(dictionary, "color", "#000000");
                RemoveDefaultValueStyle(dictionary, "background-color", "transparent");
            }
            // With nothing left, the style attribute is omitted entirely.
            if (dictionary.Count == 0)
                return "";

            string[] keys = new string[dictionary.Count];
            int i = 0;
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                keys[i] = pair.Key + ":" + pair.Value;
                i++;
            }
            string resultValue ="style=\"" + String.Join(";", keys) + "\" ";

            return resultValue;
        }
        private void RemoveDefaultValueStyle(Dictionary<string, string> dictionary, string styleName, string defaultValue)
        {
            // Removes the entry only on an exact string match, so "0 pt" or " normal" survive.
            if (dictionary.ContainsKey(styleName))
                if (dictionary[styleName] == defaultValue)
                    dictionary.Remove(styleName);
        }
        private void ChangeStyle(Dictionary<string, string> dictionary, string styleName, string fromValue, string toValue)
        {
            if (dictionary.ContainsKey(styleName))
                if (dictionary[styleName] == fromValue)
                    dictionary[styleName] = toValue;
        }

        #region working using tabs
        void opTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Opening the designer while the last parse failed warns that it is showing the raw
            // fallback of invalid HTML.
            if (e.Page == uxDesignerTapPage)
            {
                if (htmlErrorDescription.Length > 0){
                    var form = (OpForm)FindForm();
                    form.ViewManager.ShowMessage(MessageType.Warning, Priteno.Common.View.WinForms.Properties.Resources.OpHtmlEditor_Kod_HTML_jest_niepoprawny);
                }
            }
            if (e.Page == uxPreviewTabPage)
            {
                // The preview renders the source view's text, not the designer's.
                htmlDocViewerOfCurrentDocument.DisplayHtml(htmlTextArea.Text);
            }
        }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [Bindable(true)]
        public object EditValue {
            // EditValue reads and writes the source view; a new value is loaded into the designer
            // as the source view's Validating does it.
            get { return htmlTextArea.Document.Text; }
            set {
                // Convert.ToString turns null into an empty string; the direct validation call
                // loads the value into the designer and, on failure, shows the error without any
                // cancel.
                htmlTextArea.Document.Text = Convert.ToString(value);
                htmlTextArea_Validating(null, null);
            }
        }

        public event EventHandler EditValueChanged {
            add { Events.AddHandler(EditValueChangedEvent, value); }
            remove { Events.RemoveHandler(EditValueChangedEvent, value); }
        }

        public event EventHandler AfterEditValueChanged {
            add { Events.AddHandler(AfterEditValueChangedEvent, value); }
            remove { Events.RemoveHandler(AfterEditValueChangedEvent, value); }
        }

        private void OnEditValueChanged() {
            // EditValueChanged handlers always run before AfterEditValueChanged handlers.
            EventHandler handler = (EventHandler)Events[EditValueChangedEvent];
            if (handler != null) handler(this, EventArgs.Empty);
            handler = (EventHandler)Events[AfterEditValueChangedEvent];
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public bool ReadOnly {
            get { return htmlTextArea.ReadOnly; }
            // Applies to both editors, while the getter reads only the source view.
            set {
                htmlTextArea.ReadOnly = value;
                opHtmlDesigner1.ReadOnly = value;
            }
        }

        public event EventHandler ReadOnlyChanged;

        bool IEditValueView.Visible {
            get { return base.Visible; }
        }

        string Optima.Common.INamedValue.Name {
            get { return base.Name; }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The tabs are added in the order designer, source, preview, with the source tab selected
        /// first. The designer starts flagged as Modified, and the page-change handler is wired
        /// here.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpHtmlEditor));
            this.opTabControl1 = new OpTabControl();
            this.uxHtmlTabPage = new OpTabPage();
            this.htmlTextArea = new OpRichEditControl();
            this.uxDesignerTapPage = new OpTabPage();
            this.opHtmlDesigner1 = new OpHtmlDesigner();
            this.uxPreviewTabPage = new OpTabPage();
            this.htmlDocViewerOfCurrentDocument = new OpWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).BeginInit();
            this.opTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxHtmlTabPage)).BeginInit();
            this.uxHtmlTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDesignerTapPage)).BeginInit();
            this.uxDesignerTapPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPreviewTabPage)).BeginInit();
            this.uxPreviewTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // opTabControl1
            // 
            resources.ApplyResources(this.opTabControl1, "opTabControl1");
            this.opTabControl1.MoveFocusToFirstEditableChild = false;
            this.opTabControl1.Name = "opTabControl1";
            this.opTabControl1.SelectedTabPage = this.uxHtmlTabPage;
            this.opTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxDesignerTapPage,
            this.uxHtmlTabPage,
            this.uxPreviewTabPage});
            this.opTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.opTabControl1_SelectedPageChanged);
            // 
            // uxHtmlTabPage
            // 
            this.uxHtmlTabPage.Controls.Add(this.htmlTextArea);
            this.uxHtmlTabPage.Name = "uxHtmlTabPage";
            resources.ApplyResources(this.uxHtmlTabPage, "uxHtmlTabPage");
            // 
            // htmlTextArea
            // 
            this.htmlTextArea.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.htmlTextArea.Appearance.Text.ForeColor = System.Drawing.Color.Transparent;
            this.htmlTextArea.Appearance.Text.Options.UseForeColor = true;
            resources.ApplyResources(this.htmlTextArea, "opTextArea1");
            this.htmlTextArea.HtmlInnerBodyText = "<p style=\"text-align:left;\"><span style=\"font-family:'Times New Roman';font-size:12pt;\">opTextArea1</span></p>";
            this.htmlTextArea.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.htmlTextArea.Name = "opTextArea1";
            this.htmlTextArea.Options.DocumentSaveOptions.CurrentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            this.htmlTextArea.Options.DocumentSaveOptions.DefaultFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            this.htmlTextArea.Unit = DevExpress.Office.DocumentUnit.Centimeter;
            // 
            // uxDesignerTapPage
            // 
            this.uxDesignerTapPage.Controls.Add(this.opHtmlDesigner1);
            this.uxDesignerTapPage.Name = "uxDesignerTapPage";
            resources.ApplyResources(this.uxDesignerTapPage, "uxDesignerTapPage");
            // 
            // opHtmlDesigner1
            // 
            resources.ApplyResources(this.opHtmlDesigner1, "opHtmlDesigner1");
            this.opHtmlDesigner1.HtmlInnerBodyText = "";
            this.opHtmlDesigner1.Modified = true;
            this.opHtmlDesigner1.Name = "opHtmlDesigner1";
            this.opHtmlDesigner1.ReadOnly = false;
            // 
            // uxPreviewTabPage
            // 
            this.uxPreviewTabPage.Controls.Add(this.htmlDocViewerOfCurrentDocument);
            this.uxPreviewTabPage.Name = "uxPreviewTabPage";
            resources.ApplyResources(this.uxPreviewTabPage, "uxPreviewTabPage");
            // 
            // htmlDocViewerOfCurrentDocument
            // 
            resources.ApplyResources(this.htmlDocViewerOfCurrentDocument, "opWebBrowser1");
            this.htmlDocViewerOfCurrentDocument.IsWebBrowserContextMenuEnabled = false;
            this.htmlDocViewerOfCurrentDocument.Name = "opWebBrowser1";
            // 
            // OpHtmlEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.opTabControl1);
            this.Name = "OpHtmlEditor";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabControl1)).EndInit();
            this.opTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxHtmlTabPage)).EndInit();
            this.uxHtmlTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxDesignerTapPage)).EndInit();
            this.uxDesignerTapPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxPreviewTabPage)).EndInit();
            this.uxPreviewTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
