/*
 * Checks the add guards of RepozytoriumWydrukow and RepozytoriumAnaliz. OptimaContext.Instance is
 * prepared once with a core session that never signs in. SupervisorMode is then set before each
 * repository is constructed. Outside supervisor mode, objects built with true as the first
 * argument or with a non-zero number are refused. The printout repository refuses with
 * InvalidOperationException and the analysis repository with ApplicationException. The finally
 * block turns the mode off again for later tests that share the singleton.
 */
using System;
using CDNBase;
using Optima.Base.Abstractions.License;
using Optima.Common;
using Optima.Common.ApiIntegration;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Core.Abstractions;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.Wydruki;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The printout and analysis repositories guard what may be added: a saved set or analysis (ID set) never again,
    /// a standard one only in supervisor mode (the mode is read when the repository is created).
    /// </summary>
    public class PrintoutAndAnalysisRepositoryTests
    {
        /// <summary>The core session before any sign-in (no operator: the repositories read only the mode and operator id).</summary>
        private sealed class Core : IOptimaCoreLoginManager
        {
            /// <summary>
            /// A real Application object is created here; every other member returns a fixed value
            /// or does nothing.
            /// </summary>
            public Application Application { get; } = new ApplicationClass();
            public ILogin Login => null;
            public bool IsLoggedIn => false;
            public bool ApplicationLocked => true;
            public bool Disposed => false;
            public IOptimaConfiguration Configuration => null;
            public LicensePlan CurrentLicensePlan => LicensePlan.Standard;
            public event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged { add { } remove { } }
            public void LoginOperator(string operatorName, string password, string company, byte[] modules) { }
            public void ChangeCompany(string companyName, byte[] modules) { }
            public void LoginDomain(string companyName, byte[] modules, bool noFirmLogin = false) { }
            public void AuthorizeOperator(string operatorName, string password, byte[] modules) { }
            public void ProvideLogin(ILogin login) { }
            public void Logout() { }
            public void UnlockApplication() { }
            public void LockApplication(int applicationLock) { }
            public void SetConfigDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void SetCompanyDatabaseProperties(string a, string b, string c, string d, bool e) { }
            public void ApplyLicensePlan(LicensePlan licensePlan) { }
            public void Dispose() { }
        }

        [Fact]
        public void StandardPrintoutSetsAndAnalysesAreAddedOnlyInSupervisorMode()
        {
            var context = OptimaContext.Instance;
            // The context is a process-wide singleton, so access and login data already set by
            // another test in the same run are kept, not replaced.
            if (context.LoginData == null)
            {
                var access = new OptimaAccess();
                access.CreateApplicationObject(new Core());
                context.OptimaAccess = access;
                context.LoginData = new LoginData(context);
            }

            // The mode must be set before the repositories are created, because each one reads it
            // only when it is constructed.
            context.SupervisorMode = false;
            var printouts = new RepozytoriumWydrukow(new CacheWydrukow());
            var analyses = new RepozytoriumAnaliz(new CacheAnaliz());

            // The set built with false and 0 passes, so the two refusals below are caused by the
            // flag alone and by the number alone.
            printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(false, 0, printouts));
            Assert.Throws<InvalidOperationException>(() => printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(true, 0, printouts)));
            Assert.Throws<InvalidOperationException>(() => printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(false, 12, printouts)));

            analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(false, 0, analyses));
            // The analysis repository refuses with ApplicationException, where the printout
            // repository above uses InvalidOperationException.
            Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, analyses)));
            Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(false, 7, analyses)));

            context.SupervisorMode = true;
            try
            {
                // New repositories are needed after the switch: the two built above still hold the
                // mode that was off when they were created.
                var supervisorPrintouts = new RepozytoriumWydrukow(new CacheWydrukow());
                supervisorPrintouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(true, 0, supervisorPrintouts));
                var supervisorAnalyses = new RepozytoriumAnaliz(new CacheAnaliz());
                supervisorAnalyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, supervisorAnalyses));

                // a repository created before the switch keeps the mode it read
                Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, analyses)));
            }
            finally
            {
                // The mode is reset in finally, so a failed assertion cannot leave supervisor mode
                // on for other tests that use the singleton.
                context.SupervisorMode = false;
            }
        }
    }
}
