/*
 * Answers license queries: expiration date, plain and extended license tables, HASP module options
 * per login, per-module checks, the BR installation flag and NIP values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.Logic.LicenseStateInfo
{
    public interface ILicenseStateInfo
    {
        DateTime GetLicenseExpirationDate();
        DataTable GetLicenseTable();
        DataTable GetLicenseTableExtended();
        IDictionary<string, int> GetHaspModuleOptions(CDNBase.ILogin login);
        bool HasCashRegisterTerminalLicense();
        bool HasECodLicense();
        bool HasBiuroKPLicense();
        bool HasBiuroKHLicense();
        bool HasBiuroKHPLicense();
        bool HasBiuroLicense();
        /// <summary>
        /// The optimaLogin argument defaults to null here and in the next two checks, so callers
        /// may omit it.
        /// </summary>
        bool HasHaspKeyCRMLicense(ExternalApp.IOptimaLogin optimaLogin = null);
        bool HasHaspKeyCRMPLicense(ExternalApp.IOptimaLogin optimaLogin = null);
        bool HasHaspKeyOBDLicense(ExternalApp.IOptimaLogin optimaLogin = null);
        bool IsBRInstallation();
        string GetNip();
        IReadOnlyList<string> GetNipList();
    }
}
