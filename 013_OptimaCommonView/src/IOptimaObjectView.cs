namespace Optima.Common.View
{
    /// <summary>
    /// Udostępnia właściwości niezbędne do eksportowania, importowania i drukowania obiektu typu Optima.
    /// </summary>
    public interface IOptimaObjectView
    {
        /// <summary>
        /// Typ obiektu
        /// </summary>
        int OptimaObjectType { get; }

        /// <summary>
        /// Identyfikator obiektu
        /// </summary>
        int OptimaObjectId { get; }

        /// <summary>
        /// Nazwa obiektu
        /// </summary>
        string OptimaObjectName { get; }
    }
}
