using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Optima.Common.Logic.AiAgent.ClientProfile;
using Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics;
using Optima.Common.Logic.AiAgent.ClientProfile.Host;
using System;

namespace Optima.Common.Logic.AiAgent.ClientProfile
{
	/// <summary>Ustawienia diagnostyki hosta; bez wskazanego katalogu diagnostyka jest wyłączona.</summary>
	public sealed class AiAgentDiagnosticsOptions
	{
		/// <summary>Katalog zapisu plików diagnostycznych.</summary>
		public string DiagnosticsDirectory { get; set; }

		/// <summary>Opcjonalnie zapisuje także poprawne uruchomienia; domyślnie wyłączone.</summary>
		public bool RecordSuccessfulRuns { get; set; }

		/// <summary>Maksymalna liczba najnowszych plików diagnostycznych; domyślnie 20.</summary>
		public int DiagnosticsFilesToKeep { get; set; } = 20;
	}

	/// <summary>Rejestracja diagnostyki agenta.</summary>
	public static class AiAgentDiagnosticsServiceCollectionExtensions
	{
		/// <summary>Rejestruje diagnostykę hosta: zapis do plików, gdy wskazano katalog, w przeciwnym razie <see cref="NullAgentDiagnostics"/>.</summary>
		public static IServiceCollection AddAiAgentDiagnostics(this IServiceCollection services, Action<AiAgentDiagnosticsOptions> configure = null)
		{
			// Options are built and read once, at registration time, so the choice between file
			// and null diagnostics cannot change after the container is built.
			var options = new AiAgentDiagnosticsOptions();
			configure?.Invoke(options);
			// TryAdd keeps an options instance registered earlier; the factory below still reads
			// this local copy, not the registered one.
			services.TryAddSingleton(options);
			// A clock registered before this call is kept, so tests can substitute their own.
			services.TryAddSingleton<IClock, SystemClock>();
			// A blank or whitespace directory turns diagnostics off. The logger is optional and
			// may be null when logging is not registered.
			services.TryAddSingleton<IAgentDiagnostics>(provider =>
				string.IsNullOrWhiteSpace(options.DiagnosticsDirectory)
					? new NullAgentDiagnostics()
					: new FileAgentDiagnostics(options.DiagnosticsDirectory, options.RecordSuccessfulRuns, options.DiagnosticsFilesToKeep, provider.GetService<Microsoft.Extensions.Logging.ILogger<FileAgentDiagnostics>>()));
			return services;
		}
	}
}
