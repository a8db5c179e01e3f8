/*
 * Wires the licence data provider into dependency injection and offers static wrappers around the
 * KSeF authentication service. Each wrapper creates its own service scope from
 * OptimaContext.Instance.Services and calls one operation on that scope's authentication service.
 * The scope is disposed when the call finishes, so no scoped service outlives a single call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using KSeFLicensing;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Abstractions.KSeF;

namespace Optima.Common.Logic.KSeF;

public static class KSeFLicenseDataProviderExtensions
{
    /// <summary>
    /// Registers ConfigurationLicenseDataProvider as the scoped provider of licence data and
    /// returns the collection for chaining.
    /// </summary>
    public static IServiceCollection AddKSeFLicenseDataProvider(this IServiceCollection services)
    {
        services.AddScoped<IKSeFLicenseDataProvider, ConfigurationLicenseDataProvider>();
        return services;
    }
}

public static class KSeFAuthenticationService
{
    /// <summary>
    ///     Sprawdza czy użytkownik jest uwierzytelniony do KSeF
    /// </summary>
    public static async Task<bool> IsAuthenticated(bool throwException = false)
    {
        using var scope = OptimaContext.Instance.Services.CreateScope();

        var result = await scope.KSeFAuthenticationService.IsAuthenticated();

        // Only an explicit false counts as failure, so a true or a null success flag both return
        // true.
        if (result.IsSuccess is not false)
        {
            return true;
        }

        // The thrown message appends every error message from the result, joined with "; ".
        // Without throwException the caller simply gets false.
        if (throwException)
        {
            throw new InvalidOperationException("Nie możesz wykonać tej operacji, ponieważ dla Twojego operatora nie skonfigurowano metody uwierzytelniania w Krajowym Systemie e-Faktur (KSeF). Uwierzytelnianie skonfigurujesz na liście faktur sprzedaży lub w menu KSeF->Zmień sposób uwierzytelniania. "
                + string.Join("; ", result.Errors.Select(e => e.Message)));
        }

        return false;
    }

    /// <summary>
    ///     Resetuje instancję klienta KSeF.
    /// </summary>
    public static async Task ResetClient()
    {
        using var scope = OptimaContext.Instance.Services.CreateScope();

        await scope.KSeFAuthenticationService.ResetClient();
    }

    /// <summary>
    ///     Czyści aktualne tokeny.
    /// </summary>
    public static async Task ClearRefreshTokens()
    {
        using var scope = OptimaContext.Instance.Services.CreateScope();

        await scope.KSeFAuthenticationService.ClearRefreshTokens();
    }
}
