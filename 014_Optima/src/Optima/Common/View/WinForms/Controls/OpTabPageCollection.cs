using DevExpress.XtraTab;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Page collection of OpTabControl (its CreateTabCollection creates this one).
    /// </summary>
    public class OpTabPageCollection : XtraTabPageCollection
    {
        public OpTabPageCollection(XtraTabControl tabControl)
            : base(tabControl)
        {
        }
    }
}
