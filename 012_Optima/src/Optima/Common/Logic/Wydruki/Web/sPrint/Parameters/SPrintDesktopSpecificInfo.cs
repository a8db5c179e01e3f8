/*
 * Holds the desktop printer's environment: culture, ERP name, installation path and user id, all
 * fixed at construction. Its two internal factories turn these values into the ClientInfo and
 * SPrintInstallation objects that the desktop printout hands to the document printer.
 */
using System.Globalization;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;

namespace Optima.Common.Logic.Wydruki.Web.sPrint.Parameters
{
    public class SPrintDesktopSpecificInfo
    {
        private readonly CultureInfo _cultureInfo;
        private readonly string _erpName;
        private readonly string _sPrintInstallationPath;
        private readonly string _sPrintUserId;

        public SPrintDesktopSpecificInfo(CultureInfo currentCulture, string erpName, string sPrintInstallationPath, string sPrintUserId)
        {
            _cultureInfo = currentCulture;
            _erpName = erpName;
            _sPrintInstallationPath = sPrintInstallationPath;
            _sPrintUserId = sPrintUserId;
        }
        public CultureInfo CurrentCulture => _cultureInfo;
        public string ErpName => _erpName;
        public string SPrintInstallationPath => _sPrintInstallationPath;
        public string SPrintUserId => _sPrintUserId;
        internal ClientInfo CreateClientInfo()
        {
            // ErpName fills both of the first two ClientInfo arguments, and the culture
            // contributes only its name, such as "pl-PL".
            return new ClientInfo(ErpName, ErpName, CurrentCulture.Name);
        }

        internal SPrintInstallation CreateSPrintInstallation()
        {
            return new SPrintInstallation(SPrintInstallationPath);
        }
    }
}
