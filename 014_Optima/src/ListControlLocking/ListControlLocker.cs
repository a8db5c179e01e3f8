/*
 * Marks a named set of customizable list controls on a form as not allowing user columns, and
 * undoes this for the set marked before. Each call to LockControlsByName first turns user columns
 * back on for the controls it tracks, then looks up each name on the parent form and tracks only
 * the matches that are customizable list controls.
 */
using System.Collections.Generic;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;

namespace ListControlLocking
{
    class ListControlLocker
    {
        private readonly OpForm _parentForm;
        private readonly List<ICustomizableListControl> _currentColumnsAvailableControls;

        internal ListControlLocker(OpForm parentForm)
        {
            _parentForm = parentForm;
            _currentColumnsAvailableControls = new List<ICustomizableListControl>();
        }

        internal void LockControlsByName(List<string> controlNames)
        {
            // Unlocks the previous set first, so passing an empty list just unlocks everything
            // this instance locked.
            foreach (ICustomizableListControl currentColumnControl in _currentColumnsAvailableControls)
            {
                currentColumnControl.UserColumnsAvailable = true;
            }
            //clear list of currentColumnsAvailableControls
            _currentColumnsAvailableControls.Clear();

            //find control by CustomizationName
            foreach (string controlName in controlNames)
            {
                // Names that are not found, or that match controls of another type, are skipped
                // without error.
                ICustomizableListControl control = _parentForm.FindChildControlByCustomizationName(controlName) as ICustomizableListControl;
                if (control != null)
                {
                    control.UserColumnsAvailable = false;
                    _currentColumnsAvailableControls.Add(control);
                }
            }
        }
    }
}
