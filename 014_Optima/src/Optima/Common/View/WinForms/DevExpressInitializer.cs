/*
 * Initialize has an empty body, so calling it does nothing.
 */
namespace Optima.Common.View.WinForms
{
    public class DevExpressInitializer
    {
        public void Initialize()
        {
        }
    }
}
