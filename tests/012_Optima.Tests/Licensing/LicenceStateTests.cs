using System;
using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.LicenseStateInfo;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The licence state queries after a sign-in with no key server: the module options read through the Application
    /// object are all refused, and every question that must run xp_HASPLicenceStateInfo on the key server's connection
    /// gets the key server's own refusal; a subscription with no key has already ended.
    /// </summary>
    public class LicenceStateTests
    {
        private static ILicenseStateInfo State(string type) =>
            (ILicenseStateInfo)Activator.CreateInstance(typeof(OptimaContext).Assembly.GetType(type, true));

        [Fact]
        public void WithoutKeyServerEveryLicenceIsRefused()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            context.LicenseManager.SetUserLicenses(context.LoginData.CurrentModules);

            ILicenseStateInfo standard = State("StandardLicensing.StandardLicenseState");
            Assert.False(standard.HasECodLicense());
            Assert.False(standard.HasBiuroKPLicense());
            Assert.False(standard.HasCashRegisterTerminalLicense());
            // The key state is an error (neither a full key nor a trial): the office check asks the key server.
            var refused = Assert.Throws<COMException>(() => standard.IsBRInstallation());
            Assert.Equal(context.OptimaAccess.Application.HASPErrorDesc, refused.Message);
            Assert.Throws<COMException>(() => new LicenceStateInfo().GetLicenceExpirationDate());

            Assert.True(State("SubscriptionLicensing.SubscriptionLicenseState").GetLicenseExpirationDate() < DateTime.Today);
        }
    }
}
