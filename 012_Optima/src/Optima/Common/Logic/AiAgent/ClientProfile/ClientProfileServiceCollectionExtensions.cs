using Microsoft.Extensions.DependencyInjection;

namespace Optima.Common.Logic.AiAgent.ClientProfile
{
	/// <summary>
	/// Rejestracja operacji profilu klienta.
	/// </summary>
	public static class ClientProfileServiceCollectionExtensions
	{
		/// <summary>
		/// Rejestruje prompt cache, wykrywanie prefixu, bulk orchestration oraz usługę profilu klienta.
		/// </summary>
		public static IServiceCollection AddClientProfileAgent(this IServiceCollection services)
		{
			// The prompt cache is shared across scopes; the other services are per scope and may
			// use it.
			services.AddSingleton<ClientProfilePromptCache>();
			services.AddScoped<IClientProfilePrefixDetector, ClientProfilePrefixDetector>();
			services.AddScoped<IClientProfileBulkOrchestrator, ClientProfileBulkOrchestrator>();
			// Plain Add, unlike the diagnostics registration: calling this twice adds duplicate
			// registrations, and the last one wins on resolve.
			services.AddScoped<IClientProfileService, ClientProfileService>();
			return services;
		}
	}
}
