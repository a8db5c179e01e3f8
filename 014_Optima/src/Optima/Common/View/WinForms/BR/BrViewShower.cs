/*
 * Opens a view inside the accounting-office MDI shell in place of the calling view. Before opening
 * the companies view, it requires that the office base company is configured and has a CRM or CRM
 * Plus module. Licenses are checked for every view that maps to a procedure. The check runs before
 * anything closes, except when the caller is the companies view; then it runs after that view has
 * closed, so a failure reopens it. Drawing of the ribbon and MDI panel is suspended while the new
 * form is created, sized, given its parameter and shown. The last caller's parent size and the
 * office company name are kept between calls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Optima.Common.Exceptions;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.BR
{
    /// <summary>
    /// Klasa służąca do pokazywania wybranego widoku 
    /// na firmie bazowej Biura Rachunkowego.
    /// </summary>
    public class BrViewShower
    {
        /// <summary>
        /// Obsługuje zdarzenia zmiany widoków przeglądarki.
        /// </summary>
        public delegate void ViewChangedHandler();

        /// <summary>
        /// Static, so subscribers hear about changes from every instance. It is raised only after a
        /// view is shown without an exception.
        /// </summary>
        public static event ViewChangedHandler ViewChangedEvent;

        private readonly ViewManager viewManager;
        /// <summary>
        /// The parent client size from the last call that had a caller. It is reused when
        /// ShowBrView is called with no caller, as in the reopen path.
        /// </summary>
        private Size maximizedSize;
        /// <summary>
        /// Cache for BrName; an empty value means it is not loaded yet.
        /// </summary>
        private string brCompanyName = string.Empty;

        internal BrViewShower(ViewManager viewManager)
        {
            this.viewManager = viewManager;
        }

        #region Public methods

        /// <summary>
        /// Sprawdza, czy widok może być uruchomiony w systemie z podanymi licencjami.
        /// Nie sprawdza licencji w firmie bazowej BR. Jeśli licencje nie pokrywają się, uruchamiany jest wyjątek.
        /// </summary>
        /// <param name="viewId">Identyfikator widoku.</param>
        /// <param name="parameter">Parametr widoku.</param>
        public void CheckLicenses(ViewId viewId, object parameter)
        {
            // Views that map to no procedure need no license and pass unchecked.
            ProcedureId procId = this.viewManager.ProcedureViewConverter.GetProcedureId(viewId);
            if (procId == ProcedureId.None)
                return;

            // The parameter must be an object array with at least five elements, and element 4
            // must map company names to their modules; otherwise the casts throw.
            Dictionary<string, ModuleCollection> modules = (Dictionary<string, ModuleCollection>)((object[])parameter)[4];
            IOptimaContext context = OptimaContext.Instance;

            License procedureLicences = context.ProcedureInfoManager.GetProcedure(procId).Licenses;
            // Uses the modules of the logged-in company, which must be a key in that map. It does
            // not use the office base company.
            LicenseCollection userLicences = context.LicenseManager.LicenseLoader.GetUserLicenses(modules[context.LoginData.CompanyName]);
            // Any overlap between the user's licenses and the procedure's licenses is enough to
            // pass.
            if (!userLicences.ContainsAnyOf(procedureLicences))
            {
                // ShowBrView catches this message id to reopen the caller.
                throw new OptimaMessageException(Optima.Common.OptimaMessageId.CannotAccessProcedure,
                        new MessageParameter(Optima.Common.MessageParameters.ProcedureName, context.ProcedureInfoManager.GetProcedure(procId).UiName),
                        new MessageParameter(Optima.Common.MessageParameters.LicensesNames, context.LicenseManager.GetLicensesNames(procId)));
            }
        }

        /// <summary>
        /// Pokazuje widok na firmie biura rachunkowego, z wykorzystaniem parametrów i 
        /// informacji o firmach zapisanych w obiekcie parameter.
        /// </summary>
        /// <param name="viewId">Identyfikator widoku do pokazania</param>
        /// <param name="callerView">Widok wywołujący nowy widok.</param>
        /// <param name="parameter">Parametry widoku, zawierające Dictionary z modułami firm</param>
        public void ShowBrView(ViewId viewId, Form callerView, object parameter)
        {
            IIdentifiedView callerIdentifiedView = callerView as IIdentifiedView;
            // A caller that is not an IIdentifiedView becomes Unknown, which turns off the reopen
            // on license failure.
            ViewId callerViewId = callerIdentifiedView == null ? ViewId.Unknown : callerIdentifiedView.ViewId;

            if (viewId == ViewId.BrCompanies)
            {
                // Empty when the configured office company id is not positive.
                if (BrName == string.Empty)
                {
                    throw new OptimaMessageException(
                        Optima.Common.OptimaMessageId.ServerSideException,
                        new MessageParameter(
                            Optima.Common.MessageParameters.OriginalMessage,
                            Properties.Resources.BrViewShower_Nie_ustalono_bazy_firmowej_Biura_Rachunkowego));
                }

                Dictionary<string, ModuleCollection> modules = (Dictionary<string, ModuleCollection>)((object[])((object[])parameter))[4];
                // The office company must have the CRM or CRM Plus module.
                if (!modules.ContainsKey(BrName) ||
                    !modules[BrName].ContainsAnyOf(Module.CRM, Module.CRMPlus))
                {
                    throw new OptimaMessageException(
                        Optima.Common.OptimaMessageId.ServerSideException,
                        new MessageParameter(Optima.Common.MessageParameters.OriginalMessage, Properties.Resources.BrViewShower_Operator_nie_ma_dostepu_do_modulu_CRM_lub_CRM_Plus));
                }
            }

            // For ordinary callers the check runs before anything closes, so a failure leaves the
            // caller open. For the companies view the check waits until after CloseMdiView.
            if (callerViewId != ViewId.BrCompanies)
                CheckLicenses(viewId, parameter);

            // Redraws of the ribbon and MDI panel are held back while views are swapped; the
            // finally block always resumes them, even on failure.
            DrawingSuspender drawingSuspender = new DrawingSuspender();
            IRibbonView iRibbonView = this.viewManager.RootView as IRibbonView;
            if (iRibbonView != null)
            {
                drawingSuspender.Suspend(iRibbonView.Ribbon);

            }

            IMdiContainer iMdiContainer = this.viewManager.RootView as IMdiContainer;
            if (iMdiContainer != null)
            {
                drawingSuspender.Suspend(iMdiContainer.MdiPanel);
            }

            try
            {
                OpForm opForm = (OpForm)this.viewManager.CreateView(viewId);
                Size newPanelSize;

                // With a caller, the new size is the caller's parent client area, or the new
                // form's size if it has no parent, and this size is remembered. Without a caller,
                // the remembered size is used.
                if (callerView != null)
                {
                    newPanelSize = callerView != null && callerView.Parent != null ? callerView.Parent.ClientSize : opForm.Size;
                    this.maximizedSize = newPanelSize;
                }
                else
                    newPanelSize = this.maximizedSize;

                opForm.SetMaximizedBorderlessMode(newPanelSize);

                // A null parameter leaves the form's own Parameter unchanged.
                if (parameter != null)
                {
                    opForm.Parameter = parameter;
                }

                // The caller and its MDI children close before the new form is shown.
                CloseMdiView(callerView);

                if (callerViewId == ViewId.BrCompanies)
                    CheckLicenses(viewId, parameter);

                this.viewManager.ShowMdiChild(opForm);
                opForm.WindowState = FormWindowState.Normal;
            }
            catch (OptimaMessageException ex)
            {
                // Only a license failure reopens the caller's view. It is shown with a null
                // caller, so it takes the remembered size and closes nothing, and the original
                // exception is then rethrown.
                if (ex.MessageId == OptimaMessageId.CannotAccessProcedure)
                {
                    // jeżeli wyrzuciliśmy błąd braku licencji, to zawołaj ponownie 
                    if (callerViewId != ViewId.Unknown)
                        ShowBrView(callerViewId, null, parameter );
                }
                throw;
            }
            finally
            {
                if (iMdiContainer != null)
                {
                    drawingSuspender.Resume(iMdiContainer.MdiPanel, true);
                }

                if (iRibbonView != null)
                {
                    drawingSuspender.Resume(iRibbonView.Ribbon, true);
                }
            }

            // Reached only when no exception escaped above.
            ViewChangedHandler handler = ViewChangedEvent;

            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Zamyka widoki podrzędne okna i właściwy widok.
        /// </summary>        
        /// <param name="OpForm">Widok do zamknięcia.</param>   
        private static void CloseMdiView(Form OpForm)
        {
            if (OpForm != null)
            {
                // Children are closed before their parent.
                foreach (Form child in OpForm.MdiChildren)
                {
                    child.Close();
                }

                OpForm.Close();
            }
        }

        #endregion

        #region Private properties

        private string BrName
        {
            get
            {
                // The cache is filled only by a successful lookup. While the configured id is not
                // positive, the value stays empty and the config is read again on every access.
                if (this.brCompanyName == string.Empty)
                {
                    OptimaContext optimaContext = OptimaContext.Instance;

                    int companyId = optimaContext.ConfigAccess.GetIntValue("BazaFirmowaBiura");

                    if (companyId > 0)
                    {
                        using (Optima.Common.DataAccess.SqlClient.OpDbConnection connection = optimaContext.Data.CreateConfigConnection())
                        {
                            using (Optima.Common.DataAccess.SqlClient.OpDbCommand cmd = connection.CreateCommand())
                            {
                                // Looks up the office company's database name by the configured
                                // id.
                                cmd.CommandText = "SELECT Baz_Nazwa FROM CDN.Bazy WHERE Baz_BazID=" + companyId.ToString();
                                this.brCompanyName = ((object)cmd.ExecuteScalar()).ToString();
                            }
                        }
                    }
                }

                return this.brCompanyName;
            }
        }

        #endregion
    }
}
