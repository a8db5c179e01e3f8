/*
 * Shows a still picture of a control in its place. StartMockDraw hides the control and puts a
 * borderless panel with its bounds into the same parent, with a bitmap snapshot of the control as
 * background. StopMockDraw shows the control again and disposes the panel and bitmap. isMocking
 * turns unpaired repeat calls into no-ops.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class MockControlDrawer
    {
        private readonly Control control;

        private Control containerControl;

        private bool isMocking;

        private Panel mockPanel;

        private Bitmap mockControlBitmap;

        public MockControlDrawer(Control control)
        {
            isMocking = false;

            this.control = control;
        }

        /// <summary>
        /// Starts the mock draw.
        /// </summary>
        public void StartMockDraw()
        {
            if (!isMocking)
            {
                control.Visible = false;

                containerControl = control.Parent;

                mockPanel = new Panel { Bounds = control.Bounds, BorderStyle = BorderStyle.None, Parent = containerControl };

                // The bitmap takes the control's size. A control with zero width or height makes
                // the Bitmap constructor throw ArgumentException.
                mockControlBitmap = new Bitmap(mockPanel.Width, mockPanel.Height);
                control.DrawToBitmap(mockControlBitmap, new Rectangle(0, 0, mockControlBitmap.Width, mockControlBitmap.Height));

                mockPanel.BackgroundImage = mockControlBitmap;

                isMocking = true;
            }
        }
        
        /// <summary>
        /// Stops the mock draw.
        /// </summary>
        public void StopMockDraw()
        {
            if (isMocking)
            {
                control.Visible = true;

                // The panel is removed from the parent before it is disposed, and the bitmap it
                // displayed is disposed after it.
                mockPanel.Parent = null;

                mockPanel.Dispose();

                mockControlBitmap.Dispose();

                isMocking = false;
            }
        }
    }
}
