// Stands in for DevExpress.Utils event arguments shared by several controls.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public partial class HyperlinkClickEventArgs : EventArgs
    {
        public HyperlinkClickEventArgs() { }
        public HyperlinkClickEventArgs(string link, string text) { Link = link; Text = text; }
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}
