/*
 * Saves each control's Anchor and its children's anchors, recursively, then pins them all to Top
 * and Left. RestoreAnchors writes the saved values back and empties the store, so it only undoes
 * the most recent anchoring.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AnchorManagement
{
    internal class AnchorSaver
    {
        private readonly IDictionary<Control, AnchorStyles> anchors = new Dictionary<Control, AnchorStyles>();

        public void AnchorControls(IEnumerable<Control> controls)
        {
            // Clearing first discards anchors saved by an earlier call that was never restored.
            anchors.Clear();
            foreach (var control in controls)
            {
                this.AnchorControl(control);
            }
        }

        public void AnchorControl(Control control)
        {
            // Anchoring the same control twice before restoring overwrites its original value with
            // Top and Left.
            this.anchors[control] = control.Anchor;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            foreach (Control child in control.Controls)
            {
                this.AnchorControl(child);
            }
        }

        public void RestoreAnchors()
        {
            foreach (var item in this.anchors)
            {
                item.Key.Anchor = item.Value;
            }

            this.anchors.Clear();
        }
    }
}
