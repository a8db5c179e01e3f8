/*
 * Wires up the AI agent stack in a service collection. It builds one AgentOptions from the
 * optional delegate and registers it as a singleton, then adds transient workers, singleton
 * repositories and session and state services. Two HttpClient setups read their timeouts and base
 * addresses from those options each time a client is created. Because the delegate runs once
 * during registration, every consumer resolves the same options instance.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using Optima.Common.Logic.AiAgent;
using AiAgentOperations;
using AiHubSession;
using Concurrency;
using EmployeeDataAccess;
using InvoiceBooking;
using KsefData;
using TerminationRecommendation;
using Workers;
using VatPurchaseBooking;
using VerifyContractorJobs;
using KsefInvoices.Categorization;
using KsefInvoiceQualification;

namespace Optima.Common.Logic.AiAgent
{
    public static class ConfigureAiAgentServices
    {
        /// <summary>
        /// Registers AI Agent services which provide access to the Remote Host
        /// </summary>
        /// <param name="services">Service collection</param>
        /// <param name="configure">Configuration delegate</param>
        /// <returns>Service collection</returns>
        public static IServiceCollection AddAiAgentServices(this IServiceCollection services, Action<AgentOptions> configure = null)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // A null configure leaves every option at its default value.
            var options = new AgentOptions();

            if (configure != null)
            {
                configure(options);
            }

            services.AddSingleton(options);

            // Limit concurrent connections to the AiHub host.
            if (!string.IsNullOrEmpty(options.BaseUrl))
            {
                // Applied once at registration to the process-wide service point for that scheme
                // and host; a malformed BaseUrl throws UriFormatException here.
                System.Net.ServicePointManager.FindServicePoint(new Uri(options.BaseUrl)).ConnectionLimit = 10;
            }

            services.AddTransient<VatPurchaseBookingAgent>();
            services.AddTransient<TerminationRecommender>();
            services.AddTransient<VerifyContractorRunner>();
            services.AddTransient<KsefDocumentCategorizer>();
            services.AddTransient<KsefInvoiceQualifier>();

            services.AddSingleton<InvoiceRepository>();
            services.AddSingleton<TerminationDataRepository>();
            // Two distinct KsefDocumentRepository types from different namespaces are both
            // registered, so each needs its fully qualified name.
            services.AddSingleton<KsefDocumentPersistence.KsefDocumentRepository>();
            services.AddSingleton<KsefDataRepository>();
            services.AddSingleton<KsefDataAccess.KsefDocumentRepository>();

            services.AddHttpClient("AiHubAuth", (sp, client) =>
            {
                var opts = sp.GetRequiredService<AgentOptions>();
                // A non-positive AuthTimeoutSeconds falls back to 30, e.g. 0 or -5 gives 30
                // seconds, while 12 gives 12.
                var authSeconds = opts.AuthTimeoutSeconds > 0 ? opts.AuthTimeoutSeconds : 30;
                client.Timeout = TimeSpan.FromSeconds(authSeconds);
                // The trailing slash matters because relative request paths are resolved against
                // BaseAddress: with base api/auth a relative path replaces the last segment, with
                // api/auth/ it is appended. A null or empty AuthBaseUrl passes through unchanged
                // and makes new Uri throw when the client is built.
                client.BaseAddress = new Uri(NormalizeTrailingSlash(opts.AuthBaseUrl));
            });

            services.AddSingleton<ExclusiveGate>();
            services.AddSingleton<IAsyncStringWorker, AiHubSessionProvider>();
            services.AddSingleton<AiAgentsAccessService>();
            // The banner's state and the token-exhaustion memory it reads (OpAiAgentStatusBanner, ClientProfileAgentGate).
            services.AddSingleton<AiAgentTokenExhaustionCache>();
            services.AddSingleton<AiAgentBannerStateService>();
            // The consent gate is resolved only when a terms check runs (no implementation of it is registered here).
            services.AddSingleton(sp => new AiAgentsTermsService(sp.GetRequiredService<IHttpClientFactory>(), sp.GetRequiredService<AgentOptions>(),
                () => sp.GetRequiredService<IAiHubConsentGate>()));

            services.AddHttpClient<IAiAgentClient, AgentClient>((sp, client) =>
            {
                var opts = sp.GetRequiredService<AgentOptions>();
                // A non-positive HttpTimeoutSeconds falls back to 100 seconds; unlike the auth
                // client, BaseUrl is used without slash normalization.
                var seconds = opts.HttpTimeoutSeconds > 0 ? opts.HttpTimeoutSeconds : 100;
                client.Timeout = TimeSpan.FromSeconds(seconds);
                client.BaseAddress = new Uri(opts.BaseUrl);
            });

            // Transient, so each resolution gets a new service whose purge claims are still
            // coordinated through the singleton ExclusiveGate.
            services.AddTransient<IAiAgentService, Implementation.AiAgentService>();

            return services;
        }

        /// <summary>
        /// Appends "/" only when it is missing, e.g. api/auth becomes api/auth/ and api/auth/ stays
        /// unchanged; null and empty input is returned as is.
        /// </summary>
        private static string NormalizeTrailingSlash(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            return url.EndsWith("/", StringComparison.Ordinal) ? url : url + "/";
        }
    }
}
