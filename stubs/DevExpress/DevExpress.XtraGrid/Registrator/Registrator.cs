// Stands in for DevExpress.XtraGrid.Registrator: the kinds of views a grid can create (by name), with their view info, handler and paint styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class BaseInfoRegistrator
    {
        private ViewPaintStyleCollection paintStyles;
        public abstract string ViewName { get; }
        public abstract BaseView CreateView(GridControl grid);
        public virtual BaseViewInfo CreateViewInfo(BaseView view) => new BaseViewInfo(view);
        public virtual BaseViewHandler CreateHandler(BaseView view) => new BaseViewHandler(view);
        public ViewPaintStyleCollection PaintStyles
        {
            get
            {
                if (paintStyles == null) { paintStyles = new ViewPaintStyleCollection(); RegisterViewPaintStyles(); }
                return paintStyles;
            }
        }
        protected virtual void RegisterViewPaintStyles() { }
        public virtual bool IsInternalView => false;
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "GridView";
        public override BaseView CreateView(GridControl grid) => new GridView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new GridViewInfo(view as GridView);
        public override BaseViewHandler CreateHandler(BaseView view) => new GridHandler(view as GridView);
        /// <summary>
        /// Only this one style is registered, so PaintStyles holds a single entry, while DevExpress
        /// registers a style for each look (Skin, WindowsXP and the rest); the banded and card
        /// registrators below do the same.
        /// </summary>
        protected override void RegisterViewPaintStyles() => PaintStyles.Add(new GridPaintStyle());
    }

    /// <summary>The registered view kinds, found by view name.</summary>
    public class InfoCollection : CollectionBase, IEnumerable<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[int index] => (BaseInfoRegistrator)List[index];
        public BaseInfoRegistrator this[string viewName] => InnerList.Cast<BaseInfoRegistrator>().LastOrDefault(r => r.ViewName == viewName);
        public int Add(BaseInfoRegistrator info)
        {
            var existing = this[info.ViewName];
            if (existing != null) List.Remove(existing);
            return List.Add(info);
        }
        public void Remove(BaseInfoRegistrator info) => List.Remove(info);
        IEnumerator<BaseInfoRegistrator> IEnumerable<BaseInfoRegistrator>.GetEnumerator() => InnerList.Cast<BaseInfoRegistrator>().GetEnumerator();
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Base.Handler;
    using DevExpress.XtraGrid.Views.Base.ViewInfo;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.BandedGrid.Handler;
    using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
    using DevExpress.XtraGrid.Views.Card;
    using DevExpress.XtraGrid.Views.Card.Handler;
    using DevExpress.XtraGrid.Views.Card.ViewInfo;

    public class BandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "BandedGridView";
        public override BaseView CreateView(GridControl grid) => new BandedGridView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new BandedGridViewInfo(view as BandedGridView);
        public override BaseViewHandler CreateHandler(BaseView view) => new BandedGridHandler(view as BandedGridView);
        protected override void RegisterViewPaintStyles() => PaintStyles.Add(new BandedGridPaintStyle());
    }

    public class AdvBandedGridInfoRegistrator : BandedGridInfoRegistrator
    {
        public override string ViewName => "AdvBandedGridView";
        public override BaseView CreateView(GridControl grid) => new AdvBandedGridView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new AdvBandedGridViewInfo(view as AdvBandedGridView);
        public override BaseViewHandler CreateHandler(BaseView view) => new AdvBandedGridHandler(view as AdvBandedGridView);
        protected override void RegisterViewPaintStyles() => PaintStyles.Add(new AdvBandedGridPaintStyle());
    }

    public class CardInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "CardView";
        public override BaseView CreateView(GridControl grid) => new CardView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new CardViewInfo(view as CardView);
        public override BaseViewHandler CreateHandler(BaseView view) => new CardHandler(view as CardView);
        protected override void RegisterViewPaintStyles() => PaintStyles.Add(new CardPaintStyle());
    }
}
