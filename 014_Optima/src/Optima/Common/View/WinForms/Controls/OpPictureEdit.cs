/*
 * Extends the DevExpress picture editor with a width-fitting zoom that never enlarges the image,
 * plus mouse-wheel scrolling of its vertical scroll bar. The static constructor runs the
 * initializer and registers the repository item.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpPictureEdit : PictureEdit
    {
        static OpPictureEdit() { new DevExpressInitializer().Initialize(); OpPictureEditRepositoryItem.Register(); }

        public OpPictureEdit()
        {
            new DevExpressInitializer().Initialize();
        }

        public override string EditorTypeName { get { return "OpPictureEdit"; } }

        [Category("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpPictureEditRepositoryItem Properties { get { return base.Properties as OpPictureEditRepositoryItem; } }

        /// <summary>
        /// Example: a client width of 404 gives buf 400, and an 800-wide image gives zoom 0.5. With
        /// scroll bars shown, a 1000-high image renders 500 high. If the client is 300 high, the
        /// vertical bar's width and left margin come out of buf and zoom is recomputed. A zoom of 1
        /// or more sets 100 percent.
        /// </summary>
        public new void FitZoomToWidth()
        {
            if (Image == null)
                return;

            int buf = ClientSize.Width - 4;

            int difference = Image.Width - buf;

            double zoom = (double)buf / (double)Image.Width;

            if (Properties.ShowScrollBars)
            {
                var height = ClientSize.Height;
                var realH = Convert.ToInt32(Image.Height * zoom);
                var hdiff = realH - height;
                if (hdiff > 0)
                {
                    buf -= VScrollBar.Width + VScrollBar.Margin.Left;
                    zoom = (double)buf / (double)Image.Width;
                }
            }

            if (zoom < 1)
            {
                Properties.ZoomPercent = zoom * 100;

                // Sets MiddleLeft and then restores the saved alignment, so the alignment ends
                // unchanged but is assigned again after the zoom change.
                var align = Properties.PictureAlignment;
                Properties.PictureAlignment = ContentAlignment.MiddleLeft;
                Properties.PictureAlignment = align;
            }
            else
                Properties.ZoomPercent = 100;
        }

        protected override void OnMouseWheelCore(MouseEventArgs ee)
        {
            base.OnMouseWheelCore(ee);

            // Takes the first DevExpress VScrollBar among the child controls, and with none only
            // the base wheel handling applies. A wheel delta of +120 lowers Value by 60, and -120
            // raises it by 60.
            DevExpress.XtraEditors.VScrollBar scroll = null;
            foreach (Control c in Controls)
            {
                scroll = c as DevExpress.XtraEditors.VScrollBar;
                if (scroll != null)
                {
                    break;
                }
            }

            if (scroll != null)
            {
                scroll.Value -= ee.Delta / 2;
            }
        }


    }
}
