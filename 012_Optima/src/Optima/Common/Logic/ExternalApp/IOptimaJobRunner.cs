namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Interfejs przeznaczony dla klas, które potrafią 'uruchamiać pracę' z zewnątrz.
    /// </summary>
    public interface IOptimaJobRunner
    {
        /// <summary>
        /// Runs with a login object and the credentials it belongs to.
        /// </summary>
        void Run(IOptimaLogin optimaLogin, OptimaCredentials optimaCredentials);
    }
}
