// Stands in for AxSHDocVw.AxWebBrowser (the ActiveX wrapper of Internet Explorer's browser control): the members
// OpOnlineWindow uses, handed on to WinForms' own WebBrowser (its Navigate, GoBack/GoForward, document and events).
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class AxWebBrowser : WebBrowser, ISupportInitialize
    {
        /// <summary>Raised when a page asks for a new window; cancel keeps it from opening.</summary>
        public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;

        /// <summary>WinForms' WebBrowser reports no failed navigation, so this is never raised here.</summary>
        public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;

        /// <summary>Raised when going forward (command 1) or back (command 2) becomes possible or not.</summary>
        public event DWebBrowserEvents2_CommandStateChangeEventHandler CommandStateChange;

        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        public AxWebBrowser()
        {
            NewWindow += (s, e) =>
            {
                // The frame object and both URL strings are always null here, and the flags are
                // always 0. The ActiveX NewWindow3 event instead carries the URL about to open and
                // its context and flags. Only cancel passes both ways between the handler and
                // WinForms' NewWindow.
                var args = new DWebBrowserEvents2_NewWindow3Event(null, e.Cancel, 0, null, null);
                NewWindow3?.Invoke(this, args);
                e.Cancel = args.cancel;
            };
            CanGoForwardChanged += (s, e) => CommandStateChange?.Invoke(this, new DWebBrowserEvents2_CommandStateChangeEvent(1, CanGoForward));
            CanGoBackChanged += (s, e) => CommandStateChange?.Invoke(this, new DWebBrowserEvents2_CommandStateChangeEvent(2, CanGoBack));
            // pDisp is always this control, while the ActiveX DocumentComplete passes the browser
            // object of the page or frame that finished loading. So here pDisp does not tell the
            // top page from its frames.
            DocumentCompleted += (s, e) => DocumentComplete?.Invoke(this, new DWebBrowserEvents2_DocumentCompleteEvent(this, e.Url?.ToString()));
        }

        /// <summary>The control's saved ActiveX state; WinForms' browser keeps none.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        /// <summary>The shown page as mshtml's document, or null while none is loaded.</summary>
        public new object Document => base.Document == null ? null : new HtmlDocument2(base.Document);

        public void Navigate2(ref object URL)
        {
            Navigate(Convert.ToString(URL));
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private sealed class HtmlDocument2 : mshtml.IHTMLDocument2
        {
            private HtmlDocument document;

            internal HtmlDocument2(HtmlDocument document) { this.document = document; }

            public void clear() { document = document.OpenNew(true); }

            public void writeln(params object[] psarray) { document.Write(string.Concat(psarray) + Environment.NewLine); }

            /// <summary>
            /// This does nothing here, while mshtml's close ends the output stream that write or
            /// writeln opened and renders what was written.
            /// </summary>
            public void close() { }

            public mshtml.IHTMLElementCollection links => new ElementCollection(document.Links);
        }

        private sealed class ElementCollection : mshtml.IHTMLElementCollection
        {
            private readonly HtmlElementCollection elements;

            internal ElementCollection(HtmlElementCollection elements) { this.elements = elements; }

            public IEnumerator GetEnumerator() => elements.GetEnumerator();
        }
    }

    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(object sender, DWebBrowserEvents2_NewWindow3Event e);

    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);

    public delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(object sender, DWebBrowserEvents2_CommandStateChangeEvent e);

    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

    public class DWebBrowserEvents2_NewWindow3Event
    {
        public object ppDisp;
        public bool cancel;
        public uint dwFlags;
        public string bstrUrlContext;
        public string bstrUrl;

        public DWebBrowserEvents2_NewWindow3Event(object ppDisp, bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            this.ppDisp = ppDisp; this.cancel = cancel; this.dwFlags = dwFlags; this.bstrUrlContext = bstrUrlContext; this.bstrUrl = bstrUrl;
        }
    }

    public class DWebBrowserEvents2_NavigateErrorEvent
    {
        public object pDisp;
        public object uRL;
        public object frame;
        public object statusCode;
        public bool cancel;
    }

    public class DWebBrowserEvents2_CommandStateChangeEvent
    {
        public int command;
        public bool enable;

        public DWebBrowserEvents2_CommandStateChangeEvent(int command, bool enable) { this.command = command; this.enable = enable; }
    }

    public class DWebBrowserEvents2_DocumentCompleteEvent
    {
        public object pDisp;
        public object uRL;

        public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL) { this.pDisp = pDisp; this.uRL = uRL; }
    }
}
