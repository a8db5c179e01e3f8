/*
 * Registers KSeFCertificatePasswordProvider as the scoped implementation of
 * IKSeFCertificatePasswordProvider and returns the same collection so that calls can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.KSeF.Authentication;

namespace Optima.Common.Logic.KSeF
{
    public static class DIKSeFCertificatePasswordProvider
    {
        public static IServiceCollection AddKSeFCertificatePasswordProvider(this IServiceCollection services)
        {
            services.AddScoped<IKSeFCertificatePasswordProvider, KSeFCertificatePasswordProvider>();
            return services;
        }
    }
}
