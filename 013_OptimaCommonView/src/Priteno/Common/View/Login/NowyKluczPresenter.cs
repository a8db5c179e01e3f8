/*
 * Presenter for the new-key view that passes the key details on to the application's key
 * registration.
 */
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Login
{
    public class NowyKluczPresenter : Presenter<INowyKluczView>
    {
        public NowyKluczPresenter(INowyKluczView view)
            : base(view)
        {
        }

        public bool AddNewKey(string keyServer, string keyNumber, string clientIdentifier, string pin)
        {
            // The arguments are reordered for the application call, and its result is inverted
            // before it is returned.
            return !Context.OptimaAccess.Application.AddNewKey(keyServer, clientIdentifier, pin, keyNumber);
        }
    }
}
