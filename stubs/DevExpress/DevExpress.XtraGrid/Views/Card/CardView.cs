// Stands in for DevExpress.XtraGrid.Views.Card: a view that shows each row as a card of caption/value fields (the grid lists the rows).
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl ownerGrid) : base(ownerGrid) { }
        protected override string ViewName => "CardView";
        [Localizable(true), DefaultValue("")] public virtual string CardCaptionFormat { get; set; } = string.Empty;
        [DefaultValue(200)] public virtual int CardWidth { get; set; } = 200;
        [DefaultValue(-1)] public virtual int MaximumCardColumns { get; set; } = -1;
        [DefaultValue(-1)] public virtual int MaximumCardRows { get; set; } = -1;
        [DefaultValue(10)] public virtual int CardInterval { get; set; } = 10;
        public new CardOptionsView OptionsView => base.OptionsView as CardOptionsView;
        public new CardOptionsBehavior OptionsBehavior => base.OptionsBehavior as CardOptionsBehavior;
        public new CardOptionsPrint OptionsPrint => base.OptionsPrint as CardOptionsPrint;
        protected override ColumnViewOptionsView CreateOptionsView() => new CardOptionsView();
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new CardOptionsBehavior();
        protected override ViewPrintOptionsBase CreateOptionsPrint() => new CardOptionsPrint();
    }

    /// <summary>
    /// These card options are plain auto-properties that never raise Changed. DevExpress option
    /// properties call OnChanged when their value changes, as the ViewBaseOptions.Set setter in
    /// this stub does.
    /// </summary>
    public class CardOptionsView : ColumnViewOptionsView
    {
        [DefaultValue(true)] public virtual bool ShowCardCaption { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowLines { get; set; } = true;
        [DefaultValue(false)] public virtual bool ShowEmptyFields { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowFieldCaptions { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowQuickCustomizeButton { get; set; } = true;
        [DefaultValue(false)] public virtual bool ShowHorzScrollBar { get; set; }
    }

    public class CardOptionsBehavior : ColumnViewOptionsBehavior
    {
        public CardOptionsBehavior() { }
        /// <summary>
        /// The view argument is ignored here, so the inherited View stays null. DevExpress passes
        /// the view on to the base options.
        /// </summary>
        public CardOptionsBehavior(ColumnView view) { }
        [DefaultValue(false)] public virtual bool AutoHorzWidth { get; set; }
        [DefaultValue(false)] public virtual bool FieldAutoHeight { get; set; }
        [DefaultValue(true)] public virtual bool AllowExpandCollapse { get; set; } = true;
    }

    public class CardOptionsPrint : ViewPrintOptionsBase
    {
        [DefaultValue(false)] public virtual bool PrintSelectedCardsOnly { get; set; }
        [DefaultValue(false)] public virtual bool PrintEmptyFields { get; set; }
    }
}
