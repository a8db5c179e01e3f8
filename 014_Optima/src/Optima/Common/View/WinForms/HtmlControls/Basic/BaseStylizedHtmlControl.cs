/*
 * Adds id, class, dx-class and inline style settings, which subclasses render into their opening
 * tag through StyleAttributes.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    public abstract class BaseStylizedHtmlControl : BaseHtmlControl, Interfaces.IStylizedHtmlControl, Interfaces.IIdentifiableHtmlControl
    {
        public virtual string Id { get; set; }

        public virtual string CssClasses { get; set; }

        public virtual string DxCssClasses { get; set; }

        public virtual bool Hidden { get; set; }

        private string explicitStyle;
        public virtual string ExplicitStyle
        {
            // Hidden appends display: none; to the stored style, so a null style with Hidden set
            // yields just display: none;.
            get { return Hidden ? explicitStyle + "display: none;" : explicitStyle; }
            set { explicitStyle = value; }
        }

        protected virtual string StyleAttributes
        {
            get
            {
                string idAttribute = !string.IsNullOrEmpty(Id) ? "id=\"" + Id + "\"" : "";
                string cssClassAttribute = !string.IsNullOrEmpty(CssClasses) ? "class=\"" + CssClasses + "\"" : "";
                string dxCssClassAttribute = !string.IsNullOrEmpty(DxCssClasses) ? "dx-class=\"" + DxCssClasses + "\"" : "";
                string styleAttribute = !string.IsNullOrEmpty(ExplicitStyle) ? "style=\"" + ExplicitStyle + "\"" : "";
                // Empty parts still leave their separating spaces, and Trim removes only the
                // leading and trailing ones. Id a with style x gives id="a"   style="x", and
                // nothing set gives an empty string.
                return (idAttribute + " " + cssClassAttribute + " " + dxCssClassAttribute + " " + styleAttribute).Trim();
            }
        }
    }
}
