using System;
using System.Net.Http;
using Optima.Common.Logic.Telemetry.Sinks;
using Microsoft.Extensions.DependencyInjection;

namespace Optima.Common.Logic.Telemetry
{
    /// <summary>
    /// Dodanie gotowych usług telemetrii do kontenera DI.
    /// 
    /// <see cref="TelemetryOptions"/> jest rejestrowane jako pierwsze (singleton, ładowane z AppConfig),
    /// żeby inne fabryki usług mogły odwoływać się do niego przez DI.
    /// </summary>
    public static class ConfigureTelemetryServices
    {
        /// <summary>
        /// Rejestruje całą kolekcję usług telemetrii: opcje, sinki (log sink gdy włączony;
        /// sink Galileo gdy włączony i podano endpoint), kolektor oraz reportery.
        /// Gdy działa więcej niż jeden sink, jako <see cref="ITelemetrySink"/> rejestrowany jest sink złożony.
        /// </summary>
        public static IServiceCollection AddTelemetryServices(this IServiceCollection services)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            // TelemetryOptions: ładowane PIERWSZE; reszta usług używa tej samej instancji.
            TelemetryOptions options = TelemetryOptions.FromAppConfig();
            // The collector, reporters and the sink factory all resolve this same instance, so
            // options are read from AppConfig once per container.
            services.AddSingleton(options);

            // Dostawca poświadczeń i klient Galileo.
            services.AddSingleton<ITelemetryBasicCredentialProvider, AppConfigTelemetryCredentialProvider>();
            services.AddSingleton<GalileoTelemetryClient>();

            // Sinks (log + opcjonalnie Galileo).
            services.AddSingleton<ITelemetrySink>(sp => BuildDefaultSink(sp));

            // Kolektor.
            services.AddSingleton<ITelemetryCollector, TelemetryCollector>();

            // Reportery.
            services.AddSingleton<KsefAiTelemetryReporter>();
            services.AddSingleton<VatBookingTelemetryReporter>();
            services.AddSingleton<TerminationAgentTelemetryReporter>();
            services.AddSingleton<HrAlertsTelemetryReporter>();
            services.AddSingleton<AiSettlementTelemetryReporter>();

            // HttpClient dla sinka Galileo — rejestrowany zawsze; to, czy sink Galileo działa,
            // rozstrzyga BuildDefaultSink.
                services.AddHttpClient("TelemetryGalileo", (sp, client) =>
                {
                    TelemetryOptions opts = sp.GetRequiredService<TelemetryOptions>();
                    // A zero or negative GalileoTimeoutSeconds falls back to 30 seconds rather
                    // than leaving the timeout unset.
                    client.Timeout = TimeSpan.FromSeconds(
                        opts.GalileoTimeoutSeconds > 0 ? opts.GalileoTimeoutSeconds : 30);
                    if (!string.IsNullOrEmpty(opts.GalileoEndpoint))
                    {
                        // The trailing slash keeps the last path segment of the endpoint when
                        // relative request URIs are combined with BaseAddress; without it that
                        // segment would be replaced.
                        client.BaseAddress = new Uri(EnsureTrailingSlash(opts.GalileoEndpoint));
                    }
                    client.DefaultRequestHeaders.UserAgent.ParseAdd(GalileoTelemetryClient.GetUserAgent());
                });

            return services;
        }

        /// <summary>
        /// Always returns a sink, so ITelemetrySink resolution never yields null: none enabled
        /// gives a log sink, one gives it directly, two give a composite.
        /// </summary>
        private static ITelemetrySink BuildDefaultSink(IServiceProvider sp)
        {
            TelemetryOptions options = sp.GetRequiredService<TelemetryOptions>();
            var sinks = new System.Collections.Generic.List<ITelemetrySink>(2);

            // Log sink — gdy opts.LogSinkEnabled.
            if (options.LogSinkEnabled)
            {
                sinks.Add(new LogTelemetrySink(options));
            }

            // Galileo sink — gdy opts.GalileoEnabled && endpoint zadeklarowany.
            if (options.GalileoEnabled && !string.IsNullOrEmpty(options.GalileoEndpoint))
            {
                // GalileoEnabled alone is not enough; an empty endpoint leaves Galileo out even
                // when enabled.
                sinks.Add(new GalileoTelemetrySink(
                    sp.GetRequiredService<GalileoTelemetryClient>(),
                    "galileo"));
            }

            // Brak aktywnych sinków — zwracany jest log sink.
            if (sinks.Count == 0)
            {
                // The log sink is returned even when LogSinkEnabled is false, so events still have
                // somewhere to go.
                return new LogTelemetrySink(options);
            }
            if (sinks.Count == 1)
            {
                return sinks[0];
            }
            var composite = new CompositeTelemetrySink(sinks);
            return composite;
        }

        private static string EnsureTrailingSlash(string url)
        {
            if (string.IsNullOrEmpty(url)) return url;
            return url.EndsWith("/", StringComparison.Ordinal) ? url : url + "/";
        }
    }
}
