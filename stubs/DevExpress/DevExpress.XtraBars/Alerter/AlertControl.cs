// Stands in for DevExpress.XtraBars.Alerter: alert windows (caption and text) and HTML-template pop-ups, shown as small
// topmost windows at the owner's lower right; an HTML pop-up shows its template's text with ${Field} taken from its data
// context, and a click on an element raises HtmlElementMouseClick with that element.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Html;

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormDisplaySpeed { Slow, Moderate, Fast, Immediate }
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }
    public enum AlertFormShowingEffect { FadeIn, SlideHorizontal, SlideVertical, MoveHorizontal, MoveVertical }

    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);
    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertForm form, Point location) { AlertForm = form; Location = location; }
        public AlertFormEventArgs(AlertHtmlPopup popup, Point location) { HtmlPopup = popup; Location = location; }
        public AlertForm AlertForm { get; }
        public AlertHtmlPopup HtmlPopup { get; }
        public Point Location { get; set; }
    }

    public delegate void AlertHtmlElementMouseEventHandler(object sender, AlertHtmlElementMouseEventArgs e);
    public class AlertHtmlElementMouseEventArgs : DxHtmlElementMouseEventArgs
    {
        public AlertHtmlElementMouseEventArgs(AlertHtmlPopup popup, DxHtmlElement element, MouseEventArgs mouseArgs) : base(element, mouseArgs) { HtmlPopup = popup; }
        public AlertHtmlPopup HtmlPopup { get; }
    }

    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);
    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info, AlertForm form) { Info = info; AlertForm = form; }
        public AlertInfo Info { get; }
        public AlertForm AlertForm { get; }
    }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text) { Caption = caption; Text = text; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>An alert window: caption and text in a small topmost window.</summary>
    public class AlertForm : Form
    {
        private readonly Timer closeTimer = new Timer();
        public AlertForm(AlertControl control, AlertInfo info)
        {
            AlertControl = control;
            Info = info;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Text = info.Caption;
            Size = new Size(300, 100);
            var label = new Label { Dock = DockStyle.Fill, Text = info.Text, Padding = new Padding(6) };
            label.Click += (s, e) => control.RaiseAlertClick(new AlertClickEventArgs(info, this));
            Controls.Add(label);
            if (control.AutoFormDelay > 0)
            {
                closeTimer.Interval = control.AutoFormDelay;
                closeTimer.Tick += (s, e) => { closeTimer.Stop(); Close(); };
            }
        }
        public AlertControl AlertControl { get; }
        public AlertInfo Info { get; }
        protected override bool ShowWithoutActivation => true;
        protected override void OnShown(EventArgs e) { base.OnShown(e); if (closeTimer.Interval > 0 && AlertControl.AutoFormDelay > 0) closeTimer.Start(); }
        protected override void OnFormClosed(FormClosedEventArgs e) { closeTimer.Dispose(); AlertControl.AlertFormList.Remove(this); base.OnFormClosed(e); }
    }

    /// <summary>A pop-up built from the alert control's HTML template and a data context.</summary>
    public class AlertHtmlPopup
    {
        private readonly AlertHtmlContentWindow window;

        public AlertHtmlPopup(AlertControl control, object dataContext)
        {
            AlertControl = control;
            DataContext = dataContext;
            window = new AlertHtmlContentWindow(this);
        }

        public AlertControl AlertControl { get; }
        public object DataContext { get; }
        private AlertHtmlContentWindow AlertWindow => window;
        public bool Visible => !window.IsDisposed && window.Visible;

        /// <summary>The size the pop-up needs at the given width.</summary>
        public Size CalcBestSize(Control owner, int width) => window.CalcBestSize(width);

        public void ShowForm(Form owner, Point location)
        {
            if (window.IsDisposed) return;
            if (!location.IsEmpty) window.Location = location;
            if (!AlertControl.HtmlPopupList.Contains(this)) AlertControl.HtmlPopupList.Add(this);
            if (owner != null && !owner.IsDisposed) window.Show(owner); else window.Show();
        }
        public void Hide() { if (!window.IsDisposed) window.Hide(); }
        public void Close()
        {
            AlertControl.HtmlPopupList.Remove(this);
            if (!window.IsDisposed) window.Close();
        }

        /// <summary>The window of a pop-up: one line per text element of the template; elements with an id are clickable.</summary>
        public class AlertHtmlContentWindow : Form
        {
            private readonly AlertHtmlPopup popup;
            private readonly FlowLayoutPanel panel;
            private readonly Timer closeTimer = new Timer();

            public AlertHtmlContentWindow(AlertHtmlPopup popup)
            {
                this.popup = popup;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, BorderStyle = BorderStyle.FixedSingle };
                Controls.Add(panel);
                // The template is filled by plain ${Field} substitution and shown as a column of
                // labels, one per text element and one per img that has an id; its layout and CSS
                // styles are not rendered and HtmlImages is not used, whereas DevExpress draws the
                // HTML template with its styles.
                DxHtmlRootElement root = DxHtmlRootElement.Parse(Bind(popup.AlertControl.HtmlTemplate.Template, popup.DataContext));
                AddElements(root);
                int delay = popup.AlertControl.AutoFormDelay;
                if (delay > 0) { closeTimer.Interval = delay; closeTimer.Tick += (s, e) => { closeTimer.Stop(); popup.Close(); }; }
            }

            protected override bool ShowWithoutActivation => true;

            private static string Bind(string template, object context)
            {
                return Regex.Replace(template ?? string.Empty, @"\$\{(\w+)\}", m =>
                {
                    object value = context?.GetType().GetProperty(m.Groups[1].Value)?.GetValue(context, null);
                    return System.Net.WebUtility.HtmlEncode(Convert.ToString(value) ?? string.Empty);
                });
            }

            private void AddElements(DxHtmlElement element)
            {
                foreach (DxHtmlElement child in element.Children)
                {
                    if (!child.IsVisible) continue;
                    string text = child.TagName == "#text" ? child.Text.Trim() : (child.TagName == "img" && !string.IsNullOrEmpty(child.Id) ? "\u00D7" : null);
                    if (!string.IsNullOrEmpty(text))
                    {
                        DxHtmlElement target = child.TagName == "#text" ? child.ParentElement ?? child : child;
                        var label = new Label { AutoSize = true, MaximumSize = new Size(AlertManagerWidth, 0), Text = text, Cursor = Cursors.Hand, Tag = target };
                        label.MouseClick += (s, e) => popup.AlertControl.RaiseHtmlElementMouseClick(new AlertHtmlElementMouseEventArgs(popup, target, e));
                        panel.Controls.Add(label);
                    }
                    AddElements(child);
                }
            }

            private const int AlertManagerWidth = 350;

            internal Size CalcBestSize(int width)
            {
                panel.MaximumSize = new Size(width, 0);
                Size s = panel.GetPreferredSize(new Size(width, 0));
                return new Size(width, Math.Max(s.Height, 40));
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                Size = CalcBestSize(popup.AlertControl.HtmlPopupWidth);
                if (closeTimer.Interval > 0 && popup.AlertControl.AutoFormDelay > 0) closeTimer.Start();
            }
            protected override void Dispose(bool disposing) { if (disposing) closeTimer.Dispose(); base.Dispose(disposing); }
        }
    }

    /// <summary>Shows alert windows and HTML pop-ups.</summary>
    public class AlertControl : Component
    {
        private static readonly object beforeFormShow = new object(), htmlElementMouseClick = new object(), alertClick = new object(), formClosing = new object();

        public AlertControl() { }
        public AlertControl(IContainer container) : this() { container?.Add(this); }

        public HtmlTemplate HtmlTemplate { get; } = new HtmlTemplate();
        public object HtmlImages { get; set; }
        public bool AutoHeight { get; set; }
        public bool AllowHtmlText { get; set; }
        public int AutoFormDelay { get; set; } = 7000;
        /// <summary>
        /// Show opens windows at once with no animation, whatever FormDisplaySpeed and
        /// FormShowingEffect hold; DevExpress animates alert windows by these two settings.
        /// </summary>
        public AlertFormDisplaySpeed FormDisplaySpeed { get; set; }
        /// <summary>
        /// DefaultLocation always picks the lower right of the owner or of the screen, so
        /// FormLocation has no effect in this stub, unlike DevExpress, where it chooses the corner.
        /// </summary>
        public AlertFormLocation FormLocation { get; set; } = AlertFormLocation.BottomRight;
        public AlertFormShowingEffect FormShowingEffect { get; set; }
        /// <summary>
        /// Show adds windows without any limit, whereas in DevExpress FormMaxCount caps how many
        /// alerts are on screen at once.
        /// </summary>
        public int FormMaxCount { get; set; }
        /// <summary>
        /// The alert window here is a plain tool window with the system close box and no pin
        /// button, so ShowPinButton and ShowCloseButton change nothing, while DevExpress draws
        /// those buttons by these flags.
        /// </summary>
        public bool ShowPinButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        /// <summary>
        /// AlertForm shows caption and text with the default form and label look; AppearanceCaption
        /// and AppearanceText are not applied here, unlike DevExpress.
        /// </summary>
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        internal int HtmlPopupWidth { get; set; } = 350;
        public List<AlertForm> AlertFormList { get; } = new List<AlertForm>();
        public List<AlertHtmlPopup> HtmlPopupList { get; } = new List<AlertHtmlPopup>();

        public event AlertFormEventHandler BeforeFormShow { add => Events.AddHandler(beforeFormShow, value); remove => Events.RemoveHandler(beforeFormShow, value); }
        public event AlertHtmlElementMouseEventHandler HtmlElementMouseClick { add => Events.AddHandler(htmlElementMouseClick, value); remove => Events.RemoveHandler(htmlElementMouseClick, value); }
        public event AlertClickEventHandler AlertClick { add => Events.AddHandler(alertClick, value); remove => Events.RemoveHandler(alertClick, value); }
        internal void RaiseHtmlElementMouseClick(AlertHtmlElementMouseEventArgs e) => (Events[htmlElementMouseClick] as AlertHtmlElementMouseEventHandler)?.Invoke(this, e);
        internal void RaiseAlertClick(AlertClickEventArgs e) => (Events[alertClick] as AlertClickEventHandler)?.Invoke(this, e);

        private static Point DefaultLocation(Form owner, Size size)
        {
            Rectangle area = owner != null && !owner.IsDisposed ? owner.RectangleToScreen(owner.ClientRectangle) : Screen.PrimaryScreen.WorkingArea;
            return new Point(area.Right - size.Width - 15, area.Bottom - size.Height - 20);
        }

        /// <summary>Shows an HTML pop-up bound to the data context.</summary>
        public void Show(object dataContext, Form owner)
        {
            var popup = new AlertHtmlPopup(this, dataContext);
            Size size = popup.CalcBestSize(owner, HtmlPopupWidth);
            var e = new AlertFormEventArgs(popup, DefaultLocation(owner, size));
            (Events[beforeFormShow] as AlertFormEventHandler)?.Invoke(this, e);
            popup.ShowForm(owner, e.Location);
        }

        public void Show(Form owner, string caption, string text) => Show(owner, new AlertInfo(caption, text));
        public void Show(Form owner, string caption, string text, Image image) => Show(owner, new AlertInfo(caption, text) { Image = image });
        public void Show(Form owner, AlertInfo info)
        {
            var form = new AlertForm(this, info);
            var e = new AlertFormEventArgs(form, DefaultLocation(owner, form.Size));
            (Events[beforeFormShow] as AlertFormEventHandler)?.Invoke(this, e);
            form.Location = e.Location;
            AlertFormList.Add(form);
            if (owner != null && !owner.IsDisposed) form.Show(owner); else form.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AlertForm f in AlertFormList.ToArray()) f.Close();
                foreach (AlertHtmlPopup p in HtmlPopupList.ToArray()) p.Close();
            }
            base.Dispose(disposing);
        }
    }
}
