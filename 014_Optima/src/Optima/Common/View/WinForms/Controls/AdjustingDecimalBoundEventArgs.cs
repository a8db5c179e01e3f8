/*
 * Narrows the generic adjusting-bound event arguments to decimal bounds and adds no behavior.
 */
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls
{
    public class AdjustingDecimalBoundEventArgs : AdjustingBoundEventArgs<decimal>
    {
        /// <summary>
        /// defaultBound stays an untyped object and is passed on as given.
        /// </summary>
        public AdjustingDecimalBoundEventArgs(Bound adjustingBound, decimal lowerBound, decimal higherBound, object defaultBound) :
            base(adjustingBound, lowerBound, higherBound, defaultBound)
        {
        }
    }
}
