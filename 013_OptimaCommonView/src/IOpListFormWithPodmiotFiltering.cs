using Optima.Common.Helpers;

namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości okna list filtrowanego według PodmiotTypAndIdForFiltering
    /// </summary>
    public interface IOpListFormWithPodmiotFiltering : IPodmiotForFiltering 
    {
        /// <summary>
        /// Extra filter applied on top of the subject filter.
        /// </summary>
        string AdditionalFilter { get; set; }

        /// <summary>
        /// Sets up the subject filtering control; call it after PodmiotTypAndIdForFiltering has
        /// been set.
        /// </summary>
        void SetPodmiotFilteringControl();
    }
}
