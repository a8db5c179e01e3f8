/*
 * Presenter whose load first runs a permission check for its own procedure, then the base
 * presenter's loading.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Attributes;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.SQLWizards.Presenters
{
    public class ZmianaHaslaSQLPresenter : Presenter<IZmianaHaslaSQLView>
    {
        public ZmianaHaslaSQLPresenter(IZmianaHaslaSQLView view) : base(view) { }

        protected override void OnLoad()
        {
            // Any exception thrown here means base.OnLoad is never reached.
            new AuthorizationManager(Context).CheckPermission(ProcedureId.ZmianaHaslaSQL, true);
            base.OnLoad();
        }
    }
}
