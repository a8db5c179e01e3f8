/*
 * Groups child controls into one div whose markup is the children's markup in insertion order.
 * When Tagless is set, the div is omitted and only the children are concatenated.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Compound
{
    using System.Collections.Generic;

    public class ContainerHtmlControl : Basic.BaseStylizedHtmlControl, Interfaces.IContainerHtmlControl
    {
        private List<Interfaces.IHtmlControl> htmlControls;

        public ContainerHtmlControl(List<Interfaces.IHtmlControl> htmlControls)
        {
            // Both constructors start with the div wrapper enabled.
            this.Tagless = false;
            // The list is stored by reference, so Add also appends to the caller's list.
            this.htmlControls = htmlControls;
        }

        public ContainerHtmlControl()
        {
            this.Tagless = false;
            this.htmlControls = new List<Interfaces.IHtmlControl>();
        }

        public override string Html
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (!this.Tagless)
                    sb.Append("<div "+StyleAttributes+">");
                foreach (Interfaces.IHtmlControl element in this.HtmlControls)
                {
                    sb.Append(element.Html);
                }
                if (!this.Tagless)
                    sb.Append("</div>");
                return sb.ToString();
            }
        }

        public IReadOnlyCollection<Interfaces.IHtmlControl> HtmlControls => htmlControls;

        public int Count => htmlControls.Count;

        public bool Tagless { get; set; }

        public ContainerHtmlControl Add(string html)
        {
            // Plain strings are wrapped as raw controls and inserted verbatim.
            htmlControls.Add(new Basic.RawHtmlControl(html));
            return this;
        }

        public ContainerHtmlControl Add(Interfaces.IHtmlControl htmlControl)
        {
            htmlControls.Add(htmlControl);
            // Returns this for chaining, so new ContainerHtmlControl().Add("a").Add("b") renders
            // <div >ab</div>.
            return this;
        }
    }
}
