/*
 * Keeps named child controls of a form out of the tab order. ApplyLockedControls compares the
 * requested names with the current set and records each control's own TabStop, and a
 * TabStopChanged handler holds locked controls at false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;

namespace ControlLocking
{
    internal class ControlLockManager
    {
        private readonly OpForm form;

        /// <summary>
        /// Holds the TabStop each locked control would have if unlocked; it is restored and removed
        /// when the control leaves the set.
        /// </summary>
        private readonly Dictionary<Control, bool> savedStates;

        private readonly List<string> lockedControlNames;

        /// <summary>
        /// Set while the handler resets TabStop itself, so the nested TabStopChanged does not
        /// overwrite a saved true with false.
        /// </summary>
        private bool isUpdating;

        internal ControlLockManager(OpForm form)
        {
            savedStates = new Dictionary<Control, bool>();
            lockedControlNames = new List<string>();
            isUpdating = false;
            this.form = form;
        }

        internal void ApplyLockedControls(List<string> controlNames)
        {
            // Unlocking runs first against the old name list, which is replaced only at the end. A
            // lookup that returns the form itself is skipped.
            foreach (string item in lockedControlNames)
            {
                if (!controlNames.Contains(item))
                {
                    Control b = form.FindChildControlByCustomizationName(item);
                    if (b != form)
                    {
                        b.TabStopChanged -= OnTabStopChanged;
                        b.TabStop = savedStates[b];
                        savedStates.Remove(b);
                    }
                }
            }
            foreach (string item2 in controlNames)
            {
                if (!lockedControlNames.Contains(item2))
                {
                    Control control = form.FindChildControlByCustomizationName(item2);
                    if (control != form)
                    {
                        // Save before clearing: a control with TabStop true is stored as true and
                        // shown as false.
                        savedStates[control] = control.TabStop;
                        control.TabStop = false;
                        control.TabStopChanged += OnTabStopChanged;
                    }
                }
            }
            lockedControlNames.Clear();
            lockedControlNames.AddRange(controlNames);
        }

        private void OnTabStopChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // Other code setting TabStop on a locked control changes only the saved value; true is
            // recorded, then forced back to false.
            if (!isUpdating && savedStates.ContainsKey(control))
            {
                bool flag = control.TabStop;
                savedStates[control] = flag;
                if (flag)
                {
                    isUpdating = true;
                    control.TabStop = false;
                    isUpdating = false;
                }
            }
        }
    }
}
