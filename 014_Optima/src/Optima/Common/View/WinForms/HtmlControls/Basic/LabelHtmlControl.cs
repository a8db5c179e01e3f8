/*
 * Wraps text in a span, p, div or h1 to h3 element chosen by HtmlLabelType, with span as the
 * default.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    using System;

    public class LabelHtmlControl : BaseStylizedHtmlControl
    {
        private string text;
        private HtmlLabelType labelType;

        public LabelHtmlControl(string text, HtmlLabelType labelType = HtmlLabelType.Span)
        {
            this.text = text;
            this.labelType = labelType;
        }

        public override string Html 
        {
            get
            {
                // Text Hi with type P and no styles gives <p >Hi</p>; the extra space comes from
                // the empty StyleAttributes.
                return "<"+LabelTag+" "+ StyleAttributes + ">" + text + "</"+LabelTag+">";
            }
        }
        private string LabelTag
        {
            get
            {
                switch (labelType)
                {
                    case HtmlLabelType.Span:
                        return "span";
                    case HtmlLabelType.P:
                        return "p";
                    case HtmlLabelType.Div:
                        return "div";
                    case HtmlLabelType.H1:
                        return "h1";
                    case HtmlLabelType.H2:
                        return "h2";
                    case HtmlLabelType.H3:
                        return "h3";
                    default:
                        // Any HtmlLabelType beyond those listed throws when Html is read.
                        throw new NotImplementedException();
                }
            }
        }
    }
}
