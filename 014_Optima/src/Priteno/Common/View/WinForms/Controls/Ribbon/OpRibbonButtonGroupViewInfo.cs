/*
 * Subclasses the DevExpress ribbon button-group item view info without adding behavior; the
 * constructor passes the ribbon view info and item to the base.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonButtonGroupViewInfo : RibbonButtonGroupItemViewInfo
    {
        public OpRibbonButtonGroupViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item) { }
      }
}
