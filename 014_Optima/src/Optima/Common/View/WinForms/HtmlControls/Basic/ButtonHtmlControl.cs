/*
 * Renders an anchor with an empty href that holds either plain text or the markup of another
 * control.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    public class ButtonHtmlControl : BaseStylizedHtmlControl
    {
        private readonly string text;
        private readonly Interfaces.IHtmlControl innerHtmlControl;

        public ButtonHtmlControl(string text)
        {
            this.text = text;
        }

        public ButtonHtmlControl(Interfaces.IHtmlControl innerControl)
        {
            this.innerHtmlControl = innerControl;
        }

        public string Text => text;

        public Interfaces.IHtmlControl InnerHtmlControl => innerHtmlControl;

        public override string Html
        {
            get
            {
                // Text takes precedence when set; the inner control is used only when Text is
                // null, which is the case with the control-based constructor.
                string contentHtml = (Text ?? InnerHtmlControl.Html);
                return $"<a href=\"\" {StyleAttributes}>{contentHtml}</a>";
            }
        }
    }
}
