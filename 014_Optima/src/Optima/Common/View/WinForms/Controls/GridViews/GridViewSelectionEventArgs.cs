/*
 * Event data holding a single flag, fixed at construction, about keeping checkbox selection in a
 * grid view selection event.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    using System;

    public class GridViewSelectionEventArgs : EventArgs
    {

        public GridViewSelectionEventArgs(bool keepCheckboxSelection)
            :
            base()
        {
            this.keepCheckboxSelection = true;
            this.keepCheckboxSelection = keepCheckboxSelection;
        }

        public bool KeepCheckboxSelection
        {
            get { return this.keepCheckboxSelection; }
        }

        /// <summary>
        /// Only the constructor writes this field and no setter exists, so the flag cannot change
        /// after the event args are created.
        /// </summary>
        private bool keepCheckboxSelection;
    }
}
