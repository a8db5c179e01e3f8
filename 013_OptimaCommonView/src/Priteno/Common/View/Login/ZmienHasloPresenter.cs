/*
 * Presenter for the password-change view. A save succeeds only if both the base edit presenter and
 * the view save, and a successful SOA password change restarts the SOA Windows service.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.Helpers;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Login
{
    public class ZmienHasloPresenter : BasicEditPresenter<IZmienHasloView>
    {
        public ZmienHasloPresenter(IZmienHasloView view)
            : base(view)
        {
        }
        
        protected override bool TrySave(bool requestClose)
        {
            // The non-short-circuit & runs View.TrySave even when the base save fails, so both
            // saves always execute.
            return base.TrySave(requestClose) & View.TrySave();
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        public bool ChangePasswordOnSoa()
        {
            // The new password text becomes a secure string before it is passed with the operator
            // id.
            bool result = new SoaHelper(Context).ChangePassword(View.OperatorId, View.NoweHasloText.ToSecureString());
            if (result)
            {
                new WindowsServiceHelper(WindowsServicesConstValues.SoaServiceName, WindowsServicesConstValues.SoaServiceDesc).RestartService(Context);
            }
            return result;
        }
    }
}
