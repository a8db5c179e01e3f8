using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Apfino;
using Optima.Tests012;
using Xunit;

namespace Optima.Tests.WinForms.Apfino
{
    /// <summary>
    /// The Apfino flow (the portal's wizards) as a caller starts it for the signed-in company: without stored portal
    /// credentials its wrapper asks whether this is an accounting-office installation (whose credentials it would take
    /// instead), and the key server refuses.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class ApfinoOptimaFlowTests
    {
        [Fact]
        public void WithoutPortalCredentialsTheFlowStopsAtTheLicenceCheck()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            using (var services = new OptimaServices(LoginServiceTests.NewApplication()))
            using (var viewContext = new ViewContext())
            {
                services.LoginOperator("ADMIN", string.Empty, "Firma Demo", null);
                context.OptimaAccess.CreateApplicationObject(services);

                var refusal = Assert.Throws<COMException>(() => new ApfinoOptimaFlow(context, viewContext));
                Assert.Contains("serwer kluczy", refusal.Message);
            }
        }
    }
}
