using System;
using System.Collections.Generic;

using Optima.Common.Licensing;
using Optima.Common.Logic.Log;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.BR
{
    /// <summary>
    /// Metody służące do zmiany firmy.
    /// </summary>
    public class BrCompanyChanger
    {
        /// <summary>
        /// Obsługuje zdarzenia zmiany firmy.
        /// </summary>
        public delegate void CompanyChangedHandler();

        public static event CompanyChangedHandler CompanyChangedEvent;

        /// <summary>
        /// Wymusza zmianę firmy bazowej dla całej aplikacji.
        /// </summary>
        /// <param name="companyName">Nazwa nowej firmy.</param>
        /// <param name="view">Widok, w którym odbywa się zmiana firmy.</param>
        /// <param name="presenter">Prezenter widoku, którego można przeciążyć.</param>
        /// <param name="parameters">Parametry widoku, które należy przekazać.</param>
        /// <returns><b>true</b> - firma została zmieniona, <b>false</b> - w przeciwnym razie.</returns>
        public static bool ChangeCompany(string companyName, OpForm view, IMultiCompanyPresenter presenter, object parameters)
        {
            bool success = false;
            // The company change runs in the background under a wait notice. success stays false
            // unless the presenter reports the change, and it is read only after StartOpenWait
            // returns.
            presenter.Context.LogManager.StartOpenWait(
                BrCompanyChangerResources.InProgress,
                () =>
                {
                    success = presenter.ChangeCompany(companyName);
                },
                LogAdviseThreading.MultiThread);
            if (success)
            {
                // Licenses are reloaded from the new company's modules before the view is rebuilt,
                // so the reopened view is checked against them.
                presenter.Context.LicenseManager.SetUserLicenses(presenter.Context.LoginData.CurrentModules);
                view.Context.ViewManager.BrViewShower.ShowBrView(view.ViewId, view, parameters);
            }

            // Subscribers are notified even when the change failed. Copying the event to a local
            // first keeps the null check and the call on the same delegate.
            CompanyChangedHandler handler = CompanyChangedEvent;
            if (handler != null)
            {
                handler();
            }

            return success;

        }

        /// <summary>
        /// Returns the names of companies whose user licenses cover any license of the procedure,
        /// sorted by name. An empty dictionary gives an empty array.
        /// </summary>
        public static string[] GetAccessibleDatabases(ProcedureId proc, Dictionary<string, ModuleCollection> modules, IMultiCompanyPresenter presenter)
        {
            var procedure = presenter.Context.ProcedureInfoManager.GetProcedure(proc);
            var reqLicences = procedure.Licenses;
            var companies = new List<string>();

            foreach (System.Collections.Generic.KeyValuePair<string, ModuleCollection> kvp in modules)
            {
                var lics = presenter.Context.LicenseManager.LicenseLoader.GetUserLicenses(kvp.Value);
                if (lics.ContainsAnyOf(reqLicences))
                    companies.Add(kvp.Key);
            }
            companies.Sort();

            return companies.ToArray();
        }
    }

}
