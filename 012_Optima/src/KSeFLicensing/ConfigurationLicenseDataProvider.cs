/*
 * Builds the KSeF licence data from the company configuration and the running application. The tax
 * number is read from configuration with dashes and spaces removed. Get then returns an
 * Intu-sourced record holding only that number when IsCivOn reports true. Otherwise it returns a
 * Legacy record filled from the application's key number and key server, plus the remote
 * credentials read for that server.
 */
using System;
using Optima.Core.Abstractions;
using Optima.Core.Abstractions.KSeF;

namespace KSeFLicensing;

/// <summary>
/// Mapuje licencję HASP na <see cref="KSeFLicenseData"/> i udostępnia ją innym modułom
/// wyłącznie przez <see cref="IKSeFLicenseDataProvider"/>.
/// </summary>
internal sealed class ConfigurationLicenseDataProvider : IKSeFLicenseDataProvider
{
    private readonly IOptimaApplication _optimaApplication;
    private readonly IOptimaConfiguration _optimaConfiguration;

    public ConfigurationLicenseDataProvider(
        IOptimaApplication optimaApplication,
        IOptimaConfiguration optimaConfiguration)
    {
        _optimaApplication = optimaApplication;
        _optimaConfiguration = optimaConfiguration;
    }

    public KSeFLicenseData Get()
    {
        // A missing value becomes an empty string, and a value such as "123-456 78 90" becomes
        // "1234567890".
        var nip = (_optimaConfiguration.GetValueOrDefault<string>("FirmaNIP") ?? string.Empty)
            .Replace("-", string.Empty).Replace(" ",
                string.Empty);

        //licencja intu
        if (_optimaApplication.IsCivOn())
        {
            return new KSeFLicenseData
            {
                Source = KSeFLicenseSource.Intu,
                Nip = nip
            };
        }
        var dalnerixApplication = _optimaApplication.Application;
        // With no application object, the key number falls back to "0" and the server to an empty
        // string.
        var haspKeyNumber = dalnerixApplication?.KSeFKeyNumber ?? "0";
        var haspServer = (dalnerixApplication?.HASPKeyServer) ?? string.Empty;
        // Everything from the first "::" onward is cut off, so "srv::name" becomes "srv". Without
        // "::" the value is kept whole.
        var haspServerName = haspServer.IndexOf("::", StringComparison.Ordinal);
        if (haspServerName >= 0)
        {
            haspServer = haspServer.Substring(0, haspServerName);
        }
        // The credentials are looked up with the trimmed server string, which is also the value
        // stored in the record.
        var (useDomainUser, user, password) =
            new Optima.Licensing.Hasp.HaspKeyReader().ReadRemoteSettings(haspServer);
        return new KSeFLicenseData
        {
            Source = KSeFLicenseSource.Legacy,
            Nip = nip,
            HaspServer = haspServer,
            HaspKey = haspKeyNumber,
            UseDomainUser = useDomainUser,
            User = user ?? string.Empty,
            Password = ToSecureString(password)
        };
    }

    /// <summary>
    /// Copies each character into a new SecureString and seals it read-only. Null or empty input
    /// yields an empty read-only instance, so Password is never null.
    /// </summary>
    private static System.Security.SecureString ToSecureString(string? value)
    {
        var secureString = new System.Security.SecureString();
        if (!string.IsNullOrEmpty(value))
        {
            foreach (var ch in value)
            {
                secureString.AppendChar(ch);
            }
        }
        secureString.MakeReadOnly();
        return secureString;
    }

}
