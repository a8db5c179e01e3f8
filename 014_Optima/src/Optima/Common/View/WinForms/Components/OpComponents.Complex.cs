/*
 * An extender provider that adds a TrackChanges property to edit-value controls and keeps one
 * dirty flag for all of them. Turning tracking on for a control subscribes to its EditValueChanged
 * event. Any change in a tracked control sets the flag, and the flag stays set until Reset is
 * called. EnableTrackingFor turns tracking on for a whole set of controls at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("TrackChanges", typeof (Control))]
    public class OpChangeTrackingProvider : Component, IExtenderProvider, IChangeTracker
    {
        /// <summary>
        /// The designer offers TrackChanges only on IEditValueControl controls, and controls
        /// implementing IInsensitiveToExtenderProvider are left out.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is IEditValueControl && !(extendee is IInsensitiveToExtenderProvider);
        }
        
        /// <summary>
        /// Membership in this list is the TrackChanges value, and SetTrackChanges keeps each
        /// control in it at most once.
        /// </summary>
        private List<IEditValueControl> trackedControls;
        
        private bool isDirty;
        
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
        }
        
        public void Reset()
        {
            this.isDirty = false;
        }
        
        public void EndEdit()
        {
        }
        
        public void CancelEdit()
        {
        }
        
        bool IChangeTracker.TrackChangesOnList
        {
            get
            {
                return true;
            }
        }
        
        [Category("Data")]
        [DefaultValue(false)]
        [Description("Czy należy śledzić zmiany wartości w kontrolce")]
        [DisplayName("TrackChanges")]
        public bool GetTrackChanges(Control control)
        {
            // The cast throws when the control is not an IEditValueControl.
            return this.trackedControls.Contains((IEditValueControl)control);
        }
        
        [DefaultValue(false)]
        public void SetTrackChanges(Control control, bool trackChanges)
        {
            IEditValueControl ec = (IEditValueControl)control;
            bool oldValue = this.GetTrackChanges(control);
            // Returning on an unchanged value keeps the handler from being attached twice, so one
            // edit raises one call and one removal fully unsubscribes.
            if (trackChanges == oldValue)
            {
                return;
            }

            if (trackChanges)
            {
                this.trackedControls.Add(ec);
                ec.EditValueChanged += this.valueControl_EditValueChanged;
            }
            else
            {
                this.trackedControls.Remove(ec);
                ec.EditValueChanged -= this.valueControl_EditValueChanged;
            }
        }

        /// <summary>
        /// Controls already tracked are skipped by the unchanged-value check in SetTrackChanges.
        /// </summary>
        internal void EnableTrackingFor(IEnumerable<IEditValueControl> evcCollection)
        {
            foreach (IEditValueControl evc in evcCollection)
            {
                this.SetTrackChanges((Control)evc, true);
            }
        }

        /// <summary>
        /// Only Reset clears the flag again.
        /// </summary>
        private void valueControl_EditValueChanged(object sender, EventArgs e)
        {
            this.isDirty = true;
        }
        
        public OpChangeTrackingProvider()
        {
            this.trackedControls = new List<IEditValueControl>();
            this.isDirty = false;
        }
    }
}
