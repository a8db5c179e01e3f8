using System;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.Wydruki.Web.Services;

namespace Optima.Common.Logic.Wydruki.Web
{
    /// <summary>
    /// Registers the web printing services OptimaServiceScope hands out (WebPrintingHandler). Called by
    /// ApiIntegration/OptimaServices.ConfigureServices. The handler (Services/PrintingHandler.cs) runs printouts through
    /// the web printing engine (Optima.Printing.Abstractions printout factories, Optima.Utils.DynamicLanguage), which is
    /// not in this build: until it is, IPrintingHandler resolves to a failure that names the missing engine, so a
    /// composite printout (WykonywaczWydrukuDedykowany_Zlozony) stops with that message.
    /// </summary>
    public static class PrintingServicesExtensions
    {
        public static IServiceCollection AddPrintingServices(this IServiceCollection services)
        {
            services.AddScoped<IPrintingHandler>(provider =>
                throw new NotSupportedException("The web printing engine (Optima.Printing) is not in this build: composite printouts cannot run."));
            return services;
        }
    }
}
