/*
 * Subclasses of DevExpress bar-link and ribbon-item view-info classes that add no behaviour of
 * their own: every class here only declares constructors that pass their arguments straight to the
 * base class. Drawing, layout and link handling all come from the DevExpress bases. The classes
 * give static items, sub-items and MDI child lists their own named types, which code elsewhere can
 * create or extend in place of the stock ones.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Ribbon.Painter;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraBars.Painter;
using DevExpress.Utils.Drawing;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{    
    public class OpRibbonStaticItemLink : BarStaticItemLink
   
    {
        public OpRibbonStaticItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject, bool flag)
			: base(ALinks, AItem, ALinkedObject, flag)
		{
        }
        /// <summary>
        /// This constructor works the same as the four-argument one called with false as its last
        /// argument.
        /// </summary>
        public OpRibbonStaticItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject)
			: base(ALinks, AItem, ALinkedObject, false)
		{
        }
    }

    public class OpRibbonStaticItemLinkViewInfo : BarStaticLinkViewInfo
    {
        public OpRibbonStaticItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
			: base(parameters, link)
		{
        }
    }
    public class OpRibbonSubItemLink : BarSubItemLink
    {
        /// <summary>
        /// Because this constructor is protected, only a derived class can create an instance.
        /// </summary>
        protected OpRibbonSubItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject)
			: base(ALinks, AItem, ALinkedObject)
		{
        }
    }
    public class OpRibbonSubItemLinkViewInfo : BarSubItemLinkViewInfo
    {
        public OpRibbonSubItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
			: base(parameters, link)
		{
        }
    }
    public class OpRibbonMdiChildrenListItemLinkViewInfo : BarListLinkViewInfo
    {
        public OpRibbonMdiChildrenListItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
			: base(parameters, link)
		{
        }
    }
    public class OpRibbonStaticItemViewInfo : RibbonStaticItemViewInfo
    {
        public OpRibbonStaticItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
			: base(viewInfo, item)
		{
        }
    }

    /// <summary>
    /// The MDI children list item and the sub-item view info both use the same drop-down item
    /// view-info base, so they share its layout.
    /// </summary>
    public class OpRibbonMdiChildrenListItemViewInfo : RibbonDropDownItemViewInfo
    {
        public OpRibbonMdiChildrenListItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
			: base(viewInfo, item)
		{
        }
    }

    public class OpRibbonSubItemViewInfo : RibbonDropDownItemViewInfo
    {
        public OpRibbonSubItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
			: base(viewInfo, item)
		{
        }
    }

}
