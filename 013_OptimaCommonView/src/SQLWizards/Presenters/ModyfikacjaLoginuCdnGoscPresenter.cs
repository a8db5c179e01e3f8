/*
 * Presenter whose load first runs a permission check for its own procedure and only then continues
 * with the base presenter's loading.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Attributes;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.SQLWizards.Presenters
{
    public class ModyfikacjaLoginuCdnGoscPresenter : Presenter<IModyfikacjaLoginuCdnGoscView>
    {
        public ModyfikacjaLoginuCdnGoscPresenter(IModyfikacjaLoginuCdnGoscView view) : base(view) { }

        protected override void OnLoad()
        {
            // Runs before base.OnLoad, so any exception from the check stops the base load.
            new AuthorizationManager(Context).CheckPermission(ProcedureId.ModyfikacjaLoginuCdnGosc, true);
            base.OnLoad();
        }
    }
}
