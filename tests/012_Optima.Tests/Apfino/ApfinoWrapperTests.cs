using System.Runtime.InteropServices;
using ApfinoService.Errors;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Apfino;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The Apfino finance portal (factoring, debt collection, payments) through ApfinoOptimaWrapper: without a portal
    /// account the wrapper holds no credentials, and a request to the portal stops first at the licence check (whether
    /// this is an accounting-office installation asks the key server, which refuses here); the factoring wizard's
    /// account check then reports "no account", the error handled silently.
    /// </summary>
    public class ApfinoWrapperTests
    {
        [Fact]
        public void WithoutPortalAccountFactoringStopsAtTheLicenceCheck()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            using (var services = new OptimaServices(LoginServiceTests.NewApplication()))
            {
                services.LoginOperator("ADMIN", string.Empty, "Firma Demo", null);
                context.OptimaAccess.CreateApplicationObject(services);

                var wrapper = new ApfinoOptimaWrapper(context, ApfinoOptimaWrapper.MockAccountType.NoAccount);

                Assert.False(wrapper.ExchangeKeyFilled());
                Assert.Throws<COMException>(() => wrapper.GetFactoringServiceState(false));
                Assert.False(wrapper.HasFactoringAccount());
            }
        }

        /// <summary>The payment-links wizard shows its "no contract" notice only when this error reaches it.</summary>
        [Fact]
        public void NoPaymentsContractReachesTheCaller()
        {
            var noContract = new CfcPaymentsLinksNoContractException("no contract");

            Assert.Same(noContract, Assert.Throws<CfcPaymentsLinksNoContractException>(
                () => ApfinoOptimaWrapper.HandleApfinoException(noContract, OptimaContext.Instance)));
        }
    }
}
