/*
 * Overrides DevExpress' global error-icon choice for the active validating form. The handler joins
 * the static DXErrorProvider.GetErrorIcon event when the main view loads and leaves it on Dispose,
 * which the view's Disposed event also calls.
 */
using DevExpress.XtraEditors.DXErrorProvider;

using ICDNBase;

using Optima.Common.Helpers;

using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class ErrorHelper : IDisposable
    {
        readonly OpBaseMainView mainView;

        public ErrorHelper(OpBaseMainView mainView)
        {
            this.mainView = mainView;
            mainView.Load += MainView_Load;
            mainView.Disposed += MainView_Disposed;
        }

        void DXErrorProvider_GetErrorIcon(GetErrorIconEventArgs e)
        {
            Form form = Form.ActiveForm;
            // When the main view itself is active, its active MDI child is checked instead.
            IValidatingView validatingView = (form == mainView ? mainView.ActiveMdiChild : form) as IValidatingView;
            if (validatingView != null && e.ErrorType.In(ErrorType.Default, ErrorType.User5))
            {
                // The handler is detached during the internal lookup and reattached afterwards, so
                // it is not re-entered if that lookup raises the event.
                DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIcon -= DXErrorProvider_GetErrorIcon;

                // User5 errors get the Warning icon only until the view reports
                // AfterFirstValidated; from then on, and always for Default errors, the Critical
                // icon is used.
                e.ErrorIcon =
                    DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(
                        validatingView.AfterFirstValidated || e.ErrorType != ErrorType.User5
                            ? ErrorType.Critical
                            : ErrorType.Warning);

                DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIcon += DXErrorProvider_GetErrorIcon;
            }
        }

        public void Dispose()
        {
            DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIcon -= DXErrorProvider_GetErrorIcon;
        }

        void MainView_Load(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIcon += DXErrorProvider_GetErrorIcon;
        }

        void MainView_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
