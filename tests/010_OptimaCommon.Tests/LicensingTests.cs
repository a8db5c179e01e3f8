/*
 * Checks the licence logic of a session that counts as logged in while no hardware key is present.
 * LoggedInCore implements the core login manager with fixed answers, LoggedInAccess hands it to an
 * OptimaAccess, and NewLicenseManager wires a LicenseManager from a registry, a loader and the
 * procedure catalogue over that access. The key state must then be an error with a description,
 * granted user modules must yield no licence, and the registry must answer for every ProcedureId.
 */
using System;
using CDNBase;
using Optima.Base.Abstractions.License;
using Optima.Common;
using Optima.Common.ApiIntegration;
using Optima.Common.Licensing;
using Optima.Core.Abstractions;
using Xunit;

namespace OptimaCommon.Tests
{
    /// <summary>
    /// The licence state of a login on this machine: the core's key server answers without a key.
    /// </summary>
    public class LicensingTests
    {
        /// <summary>A logged-in core session over the program's Application object.</summary>
        private sealed class LoggedInCore : IOptimaCoreLoginManager
        {
            /// <summary>
            /// Only Application holds a real object, a new ApplicationClass. Every other member
            /// returns a constant or does nothing, so callers see a logged-in standard-plan session
            /// with no ILogin and no configuration.
            /// </summary>
            public Application Application { get; } = new ApplicationClass();
            public ILogin Login => null;
            public bool IsLoggedIn => true;
            public bool ApplicationLocked => false;
            public bool Disposed => false;
            public IOptimaConfiguration Configuration => null;
            public LicensePlan CurrentLicensePlan => LicensePlan.Standard;
            /// <summary>
            /// The add and remove accessors are empty, so handlers are dropped and no plan change
            /// is ever raised.
            /// </summary>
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

        private static OptimaAccess LoggedInAccess()
        {
            var access = new OptimaAccess();
            access.CreateApplicationObject(new LoggedInCore());
            return access;
        }

        private static LicenseManager NewLicenseManager(OptimaAccess access)
        {
            var procedures = new ProcedureInfoManager();
            // The loader gets a delegate that always returns false. One ProcedureInfoManager feeds
            // both the registry and the manager, so both see the same procedures.
            return new LicenseManager(new LicenseRegistry(procedures.GetProcedures()), new LicenseLoader(access, () => false), procedures, access);
        }

        [Fact]
        public void KeyStateWithoutKeyIsErrorWithItsDescription()
        {
            string description;
            // Without a key the state must be Error, and the out description must still be filled.
            Assert.Equal(HASPKeyState.Error, LoggedInAccess().HaspKeyStateCorrect(out description));
            Assert.False(string.IsNullOrEmpty(description));
        }

        [Fact]
        public void UserModulesGiveNoLicenceWithoutKey()
        {
            var access = LoggedInAccess();
            var manager = NewLicenseManager(access);
            // Faktury and Handel are granted first. Even so, with no key no procedure licence
            // follows and Modules stays empty.
            manager.SetUserLicenses(new ModuleCollection(new[] { Module.Faktury, Module.Handel }));

            Assert.False(manager.HasLicense(ProcedureId.FaLista));
            Assert.Equal(LicenseType.None, manager.GetLicenseType(ProcedureId.FaLista));
            Assert.False(manager.HasLicense(License.Faktury));
            Assert.Empty(manager.Modules);
            // A procedure that needs no licence stays open.
            Assert.True(manager.HasLicense(ProcedureId.None));
        }

        [Fact]
        public void CatalogueRegistersEveryProcedure()
        {
            var registry = new LicenseRegistry(new ProcedureInfoManager().GetProcedures());
            // Every enum value must resolve to an entry, so a ProcedureId added without
            // registering it fails here.
            foreach (ProcedureId id in Enum.GetValues(typeof(ProcedureId)))
            {
                Assert.NotNull(registry[id]);
                Assert.NotNull(registry.GetReadOnlyLicenses(id));
            }
            // An integer outside the enum is rejected with ArgumentException instead of returning
            // null.
            Assert.Throws<ArgumentException>(() => registry[(ProcedureId)987654]);
        }
    }
}
