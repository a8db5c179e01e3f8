using Priteno.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The HTML content control loads markup whose images are not data images as it is.
    /// </summary>
    public class OpHtmlContentControlTests
    {
        [Fact]
        public void AnImageWithoutSourceIsLoadedAsItIs()
        {
            using (var control = new OpHtmlContentControl())
            {
                control.InitializeFromHtml("<div><img alt=\"logo\"><img src=\"logo.png\"></div>", "div { color: red; }");

                Assert.Empty(control.HtmlImages);
                Assert.Equal("<div><img alt=\"logo\"><img src=\"logo.png\"></div>", control.HtmlTemplate.Template);
                Assert.Equal("div { color: red; }", control.HtmlTemplate.Styles);
            }
        }
    }
}
