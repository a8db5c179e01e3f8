/*
 * Defines two subclasses of DevExpress bar types that add no members of their own: a button-group
 * link and a link view info. Each constructor only forwards its arguments to the base, so both
 * behave exactly as their bases do.
 */
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Paint;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon.Drawing;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;
using Priteno.Common.View.WinForms.Controls;

namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonButtonGroupLink : BarButtonGroupLink
    {
        /// <summary>
        /// The link collection, item and linked object are passed to BarButtonGroupLink unchanged,
        /// with no checks.
        /// </summary>
        public OpRibbonButtonGroupLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) : base(ALinks, AItem, ALinkedObject) { }

    }

    public class OpRibbonButtonGroupLinkViewInfo : BarSubItemLinkViewInfo
    {
        public OpRibbonButtonGroupLinkViewInfo(BarDrawParameters parameters, BarItemLink link) : base(parameters, link) { }
    }
}
