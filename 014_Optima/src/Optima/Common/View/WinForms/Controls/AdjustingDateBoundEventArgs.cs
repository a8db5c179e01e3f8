/*
 * Narrows the generic adjusting-bound event arguments to DateTime bounds and adds no members.
 */
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls
{
    using System;

    public class AdjustingDateBoundEventArgs : AdjustingBoundEventArgs<DateTime>
    {
        /// <summary>
        /// Passes every argument to the base constructor unchanged.
        /// </summary>
        public AdjustingDateBoundEventArgs(Bound adjustingBound, DateTime lowerBound, DateTime higherBound, object defaultBound) : 
            base(adjustingBound, lowerBound, higherBound, defaultBound)
        {
        }
    }
}
