using System;
using Optima.Core.Abstractions;

namespace Optima.Common.Logic.ApiIntegration
{
    /// <summary>
    /// Dostęp do usług programu.
    /// </summary>
    public interface IOptimaServiceAccessor
    {
        /// <summary>
        /// Konfiguracja programu.
        /// </summary>
        IOptimaConfiguration Configuration { get; }

        /// <summary>
        /// Zwraca usługę wskazanego typu.
        /// </summary>
        T GetService<T>();
    }

    /// <summary>
    /// Usługi programu z możliwością tworzenia zakresu.
    /// </summary>
    public interface IOptimaServices : IOptimaServiceAccessor, IDisposable
    {
        /// <summary>
        /// Tworzy nowy zakres usług.
        /// </summary>
        OptimaServiceScope CreateScope();

        /// <summary>
        /// Regulamin Agentów AI (akceptacja dla bieżącej licencji).
        /// </summary>
        Optima.Common.Logic.AiAgent.AiAgentsTermsService AiAgentsTermsService { get; }

        /// <summary>
        /// Dostęp do Agentów AI (promocja, pakiet tokenów).
        /// </summary>
        Optima.Common.Logic.AiAgent.AiAgentsAccessService AiAgentsAccessService { get; }

        /// <summary>
        /// Stan belki Agentów AI (promocja, pakiet tokenów, regulamin).
        /// </summary>
        Optima.Common.Logic.AiAgent.AiAgentBannerStateService AiAgentBannerStateService { get; }
    }
}
