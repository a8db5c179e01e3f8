/*
 * Filter-control label info that raises a Refreshed event each time it refreshes.
 */
using DevExpress.XtraEditors.Filtering;
using System;

namespace Priteno.Common.View.WinForms.Filters.Controls
{
    public class OpFilterControlLabelInfo : FilterControlLabelInfo
    {
        public event EventHandler Refreshed;
        
        public OpFilterControlLabelInfo(Node node) : base(node)
        {
        }

        public override void Refresh()
        {
            // The base refresh runs first, so Refreshed handlers see the updated label.
            base.Refresh();
            OnRefreshed();
        }

        private void OnRefreshed()
        {
            Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
