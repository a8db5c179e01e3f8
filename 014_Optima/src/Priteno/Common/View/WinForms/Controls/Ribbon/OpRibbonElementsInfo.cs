/*
 * Declares six DevExpress ribbon and bar subclasses. Three are for a gallery item and three for a
 * link container item: a ribbon view info, an item link and a link view info. Each one only passes
 * its constructor arguments to its base class and overrides nothing, so all behaviour comes from
 * the base types.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;

namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonGalleryBarItemViewInfo : InRibbonGalleryRibbonItemViewInfo
    {
        public OpRibbonGalleryBarItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
            : base(viewInfo, item)
        {
        }
    }

    public class OpRibbonGalleryBarItemLink : RibbonGalleryBarItemLink
    {
        /// <summary>
        /// This constructor is protected, so only subclasses can create this link. The other five
        /// constructors are public.
        /// </summary>
        protected OpRibbonGalleryBarItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, Object ALinkedObject)
            : base(ALinks, AItem, ALinkedObject)
        {
        }
    }

    /// <summary>
    /// Derives from the button link view info rather than from a gallery-specific view info, so its
    /// layout and drawing data come from the button base.
    /// </summary>
    public class OpRibbonGalleryBarItemLinkViewInfo : BarButtonLinkViewInfo
    {
        public OpRibbonGalleryBarItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
            : base(parameters, link)
        {
        }
    }

    public class OpRibbonLinkContainerItemViewInfo : RibbonDropDownItemViewInfo
    {
        public OpRibbonLinkContainerItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
            : base(viewInfo, item)
        {
        }
    }

    public class OpRibbonLinkContainerItemLink : BarLinkContainerExItemLink
    {
        public OpRibbonLinkContainerItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, Object ALinkedObject)
            : base(ALinks, AItem, ALinkedObject)
        {
        }
    }

    public class OpRibbonLinkContainerItemLinkViewInfo : BarLinkContainerLinkViewInfo
    {
        public OpRibbonLinkContainerItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link)
            : base(parameters, link)
        {
        }
    }
}
