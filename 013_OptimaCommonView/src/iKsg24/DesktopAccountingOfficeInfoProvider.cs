using Optima.Common.Logic.LicenseStateInfo;
using Optima.Core.Abstractions;

namespace Optima.Common.View.iKsg24
{
    /// <summary>
    /// Adapter łączący OPTIMA's <see cref="ILicenseStateInfo"/> z kontraktem
    /// biura rachunkowego. Wariant "desktop": Optima zna swoje licencje
    /// lokalnie, więc nie potrzebuje RPC do iK24.
    /// </summary>
    public class DesktopAccountingOfficeInfoProvider : IAccountingOfficeInfoProvider
    {
        private readonly ILicenseStateInfo _licenseStateInfo;

        public DesktopAccountingOfficeInfoProvider(ILicenseStateInfo licenseStateInfo)
        {
            _licenseStateInfo = licenseStateInfo;
        }

        /// <summary>
        /// Read on every access and never cached, so it follows changes in the licence state.
        /// </summary>
        public bool IsAccountingOffice
        {
            get { return _licenseStateInfo.IsBRInstallation(); }
        }
    }
}
