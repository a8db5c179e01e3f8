/*
 * Captures and restores the positions of the controls inside a flow layout panel, serialized as
 * "name.x.y" entries joined by "|". Reading Positions or calling ToString first re-reads the
 * locations from the panel, and keeps them only when every child implements
 * IShiftableOnDesignSurface. ApplyPositions reorders the panel by removing all children and adding
 * them back in key order with their stored Location, but only when the stored names match the
 * panel's children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;
using System.Linq;

using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Optima.Common.View.WinForms.Settings.View
{
    public class FlowPanelControlsLayoutHelper
    {
        private const char _delimiter1 = '.';
        private const char _delimiter2 = '|';
        private OpFlowLayoutPanel _owner;
        private Dictionary<string, Point> _positions = new Dictionary<string, Point>();

        public FlowPanelControlsLayoutHelper(OpFlowLayoutPanel flowPanel)
        {
            _owner = flowPanel;
        }

        /// <summary>
        /// Each read rebuilds the dictionary from the panel, so a dictionary assigned through the
        /// setter lasts only until the next read.
        /// </summary>
        public Dictionary<string, Point> Positions
        {
            get
            {
                UpdatePositionFromControls();
                return _positions;
            }
            set { _positions = value; }
        }

        public void ApplyPositions(string value)
        {
            // For example, "a.10.20|b.0.40" puts a at (10,20) and b at (0,40); a repeated name
            // keeps its last point, and a malformed entry or a name containing '.' makes the
            // parsing throw.
            _positions = new Dictionary<string, Point>();
            if (!String.IsNullOrEmpty(value))
            {
                foreach (string pair in value.Split(_delimiter2))
                {
                    string[] parts = pair.Split(_delimiter1);
                    _positions[parts[0]] = new Point(Int32.Parse(parts[1]), Int32.Parse(parts[2]));
                }
            }
            // Runs even for an empty string; the empty dictionary then passes the check only on an
            // empty panel.
            ApplyPositions(_positions);
        }

        public void ApplyPositions(Dictionary<string, Point> pos)
        {
            if (ReadyToApplyPosition(pos.Keys))
            {
                List<Control> list = new List<Control>();
                // Find with false searches only direct children by Name; every match for a name is
                // collected.
                foreach (string name in pos.Keys)
                    foreach (Control ctrl in _owner.Controls.Find(name, false))
                        list.Add(ctrl);

                // Removing and re-adding the children makes the flow panel lay them out in the
                // order of the stored keys.
                _owner.Controls.Clear();

                foreach (Control ctrl in list)
                    ctrl.Location = pos[ctrl.Name];

                foreach (Control ctrl in list)
                    _owner.Controls.Add(ctrl);
            }
        }

        private bool ReadyToApplyPosition(Dictionary<string, Point>.KeyCollection keys)
        {
            // The key count must equal the child count and every key must name an existing child,
            // otherwise nothing is changed.
            if (keys.Count != _owner.Controls.Count) return false;

            Control.ControlCollection controls = _owner.Controls;
            foreach (string key in keys)
                if (controls.Find(key, false).Length == 0) return false;

            return true;
        }

        public override string ToString()
        {
            UpdatePositionFromControls();

            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Point> pair in _positions)
                sb.Append(pair.Key + _delimiter1 + pair.Value.X + _delimiter1 + pair.Value.Y + _delimiter2);

            // Drops the trailing "|"; with no positions the result is an empty string.
            if (_positions.Count > 0)
                sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        private void UpdatePositionFromControls()
        {
            _positions.Clear();
            Boolean manualSort = true;
            foreach (Control control in _owner.Controls)
                if (control is IShiftableOnDesignSurface)
                    _positions[control.Name] = control.Location;
                else
                {
                    manualSort = false;
                    break;
                }
            // A single child that cannot be shifted empties the whole set, so ToString then
            // returns an empty string.
            if (!manualSort) _positions.Clear();
        }
    }
}
