using System.Collections.Generic;
using Optima.Base.Abstractions.License;
using Optima.Common.Logic.ApiIntegration;
using Optima.Core.COM;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The container outside programs use (OptimaServices over the program's Application object on the test
    /// configuration database): it signs the operator in, publishes itself to COM, and picks the licence state of the
    /// plan for each new scope (standard by default and for a perpetual key's plan, subscription for a subscription),
    /// while a scope made earlier keeps its own.
    /// </summary>
    public class OptimaServicesTests
    {
        [Fact]
        public void SignsInAndEachNewScopeGetsTheLicenceStateOfTheAppliedPlan()
        {
            using (var services = new OptimaServices(LoginServiceTests.NewApplication()))
            {
                services.LoginOperator("ADMIN", string.Empty, "Firma Demo", null);
                Assert.True(services.IsLoggedIn);
                Assert.NotNull(ComServiceLocator.ServiceProvider);

                var changes = new List<string>();
                services.LicensePlanChanged += (s, e) => changes.Add(e.OldLicensePlan + ">" + e.NewLicensePlan);
                using (OptimaServiceScope before = services.CreateScope())
                {
                    Assert.Equal("StandardLicenseState", before.LicenseStateInfo.GetType().Name);

                    services.ApplyLicensePlan(LicensePlan.Subscription);
                    using (OptimaServiceScope after = services.CreateScope())
                        Assert.Equal("SubscriptionLicenseState", after.LicenseStateInfo.GetType().Name);
                    Assert.Equal("StandardLicenseState", before.LicenseStateInfo.GetType().Name);
                }
                // A perpetual key's plan, as LoginService.Login applies it.
                services.ApplyLicensePlan(LicensePlan.Standard);
                using (OptimaServiceScope standard = services.CreateScope())
                    Assert.Equal("StandardLicenseState", standard.LicenseStateInfo.GetType().Name);
                Assert.Equal(new[] { LicensePlan.Standard + ">" + LicensePlan.Subscription, LicensePlan.Subscription + ">" + LicensePlan.Standard }, changes);

                services.Logout();
                Assert.Null(ComServiceLocator.ServiceProvider);
            }
        }

        [Fact]
        public void AnExternalLoginCanBeProvidedAgainAfterLogout()
        {
            using (var services = new OptimaServices(LoginServiceTests.NewApplication()))
            {
                services.LoginOperator("ADMIN", string.Empty, "Firma Demo", null);
                CDNBase.ILogin login = services.Login;
                services.Logout();

                services.ProvideLogin(login);
                Assert.Same(login, services.Login);
                Assert.NotNull(ComServiceLocator.ServiceProvider);
            }
        }
    }
}
