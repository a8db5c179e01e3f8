using log4net;
using Moq;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Apfino;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Tests012;
using Xunit;

namespace Optima.Tests.WinForms.Apfino
{
    /// <summary>
    /// The factoring wizard's presenter asks the portal for the account and contract only with portal credentials: without
    /// an exchange key (no account) it reports no account, no contract and no authorisation problem, and the portal is
    /// not called (a call would stop at the licence check and show the wrapper's error message).
    /// </summary>
    public class ApfinoFactoringPresenterTests
    {
        [Fact]
        public void WithoutExchangeKeyTheAccountIsNotAskedFor()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            using (var services = new OptimaServices(LoginServiceTests.NewApplication()))
            {
                services.LoginOperator("ADMIN", string.Empty, "Firma Demo", null);
                context.OptimaAccess.CreateApplicationObject(services);

                var wrapper = new ApfinoOptimaWrapper(context, ApfinoOptimaWrapper.MockAccountType.NoAccount);
                var presenter = new ApfinoFactoringWizardPresenter(new Mock<IApfinoWizardView>().Object, wrapper,
                    LogManager.GetLogger(typeof(ApfinoFactoringPresenterTests)));

                Assert.True(presenter.ExchangeKeyIsEmpty);
                presenter.CheckAccountAndContractAndAuth(ActionType.Factoring, string.Empty, out bool account, out bool contract, out bool noAuth);
                Assert.False(account);
                Assert.False(contract);
                Assert.False(noAuth);
            }
        }
    }
}
