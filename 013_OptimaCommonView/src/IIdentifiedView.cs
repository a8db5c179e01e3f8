namespace Optima.Common.View
{
    /// <summary>
    /// Umożliwia dostęp do obiektu identyfikatora okna
    /// </summary>
    public interface IIdentifiedView : IView
    {
        /// <summary>
        /// Identifier of this window.
        /// </summary>
        ViewId ViewId { get; }
    }
}
