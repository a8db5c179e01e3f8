// Stands in for a DevExpress ribbon designer setting the screens set.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonControl
    {
        /// <summary>Designer setting: the ribbon is shown while the form is designed (kept).</summary>
        [DefaultValue(false)] public bool ShowInDesignMode { get; set; }
    }
}
