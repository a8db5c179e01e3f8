/*
 * Registers RdpKsefAuthorization as the scoped signer for KSeF authentication XML and returns the
 * same collection so calls can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.KSeF.Authentication;

namespace Optima.Common.Logic.Asp;

public static class DependencyInjection
{
    public static IServiceCollection AddRdpServices(this IServiceCollection services)
    {
        services.AddScoped<IKsefAuthenticationXmlSigner, RdpKsefAuthorization>();
        return services;
    }
}
