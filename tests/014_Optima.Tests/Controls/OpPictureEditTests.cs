using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The picture editor on a shown form fits a wide picture to its width, but never enlarges a narrow one.
    /// </summary>
    public class OpPictureEditTests
    {
        private static double ZoomAfterFitting(int imageWidth)
        {
            using (var form = new Form { ClientSize = new Size(600, 400) })
            using (var image = new Bitmap(imageWidth, 50))
            {
                var edit = new OpPictureEdit { Dock = DockStyle.None, Location = new Point(0, 0) };
                form.Controls.Add(edit);
                edit.ClientSize = new Size(404, 300);
                form.Show();
                edit.Image = image;
                edit.FitZoomToWidth();
                return edit.Properties.ZoomPercent;
            }
        }

        [Fact]
        public void AWidePictureShrinksToTheWidthAndANarrowOneStaysAtFullSize()
        {
            // 404 pixels of client width leave 400 for the picture.
            Assert.Equal(50, ZoomAfterFitting(800), 3);
            Assert.Equal(100, ZoomAfterFitting(200), 3);
        }
    }
}
