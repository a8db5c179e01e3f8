using System;
using Optima.Common.Logic;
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
        [Fact]
        public void StandardPrintoutSetsAndAnalysesAreAddedOnlyInSupervisorMode()
        {
            var context = OptimaContext.Instance;
            if (context.LoginData == null)
                context.LoginData = new LoginData(context);

            context.SupervisorMode = false;
            var printouts = new RepozytoriumWydrukow(new CacheWydrukow());
            var analyses = new RepozytoriumAnaliz(new CacheAnaliz());

            printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(false, 0, printouts));
            Assert.Throws<InvalidOperationException>(() => printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(true, 0, printouts)));
            Assert.Throws<InvalidOperationException>(() => printouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(false, 12, printouts)));

            analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(false, 0, analyses));
            Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, analyses)));
            Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(false, 7, analyses)));

            context.SupervisorMode = true;
            try
            {
                var supervisorPrintouts = new RepozytoriumWydrukow(new CacheWydrukow());
                supervisorPrintouts.SprawdzMozliwoscDodaniaZestawuWydrukow(new ZestawWydrukow(true, 0, supervisorPrintouts));
                var supervisorAnalyses = new RepozytoriumAnaliz(new CacheAnaliz());
                supervisorAnalyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, supervisorAnalyses));

                // a repository created before the switch keeps the mode it read
                Assert.Throws<ApplicationException>(() => analyses.SprawdzMozliwoscDodaniaAnalizy(new Analiza(true, 0, analyses)));
            }
            finally
            {
                context.SupervisorMode = false;
            }
        }
    }
}
