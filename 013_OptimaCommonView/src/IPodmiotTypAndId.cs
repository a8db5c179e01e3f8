namespace Optima.Common.View
{
    /// <summary>
    /// Określa właściwości kontrolki wyświetlającej klucz podmiotu (PodmiotTyp, PodmiotId)
    /// </summary>
    public interface IPodmiotTypAndId
    {
        /// <summary>
        /// PodmiotTyp and PodmiotId together form the subject key, so set both.
        /// </summary>
        int PodmiotTyp { get; set;}
        int PodmiotId { get; set;}
    }
}
