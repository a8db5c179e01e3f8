/*
 * Places a form by hand so that its centre sits on the centre of an MDI panel, clamping the
 * top-left corner at zero. The IMdiContainer overload passes its MdiPanel to the panel overload.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Log {
  public static class LogFormExtensions {
    public static void CenterMdi(this OpForm form, Control mdiPanel) {
      form.StartPosition = FormStartPosition.Manual;
      var pt = new System.Drawing.Point(mdiPanel.Width / 2, mdiPanel.Height / 2);
      // If the form is not a child of the panel, the panel centre is converted to screen
      // coordinates. Example: an 800x600 panel and a 300x200 form give a location of (250,200).
      if (form.Parent != mdiPanel) pt = mdiPanel.PointToScreen(pt);
      form.Location = new System.Drawing.Point(Math.Max(0, pt.X - form.Width / 2), Math.Max(0, pt.Y - form.Height / 2));
    }

    public static void CenterMdi(this OpForm form, IMdiContainer mdiContainer) => form.CenterMdi(mdiContainer.MdiPanel);
  }
}
