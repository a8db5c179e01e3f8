namespace Optima.Common
{
    /// <summary>
    /// Pomocnik odpytujący dane na potrzeby dostępu do aplikacji.
    /// </summary>
    public interface IOptimaAccessQueryingHelper
    {
        /// <summary>
        /// Symbol waluty systemowej.
        /// </summary>
        string SystemCurrencySymbol { get; }
    }
}
