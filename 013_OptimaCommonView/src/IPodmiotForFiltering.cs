using Optima.Common.Helpers;

namespace Optima.Common.View
{
    /// <summary>
    /// Obiekty implementujące ten interfejs udostępniają pole PodmiotTypAndIdForFiltering, typu TypAndId, którego wartość używana jest
    /// do filtrowania wyświetlanych rekordów
    /// </summary>
    public interface IPodmiotForFiltering
    {
        /// <summary>
        /// Type and id of the subject used to filter records.
        /// </summary>
        TypAndId PodmiotTypAndIdForFiltering { get; set; }
    }
}
