/*
 * A LinkLabel whose constructor switches text rendering to the GDI+-based compatible mode.
 */
using System.Windows.Forms;
using System.Drawing.Design;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpLinkLabel : LinkLabel
    {
        public OpLinkLabel()
        {
            this.UseCompatibleTextRendering = true;
        }
    }
}
