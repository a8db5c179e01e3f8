/*
 * Contract for the client-profile feature: read the last profile and its date, create a new one,
 * check whether creation is running and get the last outcome, and render reports, pending and
 * failure views plus CSS.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.AiAgent.ClientProfile.Models;
using Optima.Results;

namespace Optima.Common.Logic.AiAgent.ClientProfile
{
  public interface IClientProfileService
  {
    Task<DateTime?> GetLastProfileDateAsync(CancellationToken cancellationToken = default);

    Task<OptimaResult<ClientProfileReport>> GetLastProfileAsync(CancellationToken cancellationToken = default);

    Task<OptimaResult<ClientProfileReport>> CreateProfileAsync(CancellationToken cancellationToken = default);

    bool IsCreating();

    ClientProfileReport GetLastOutcome();

    string RenderReport(ClientProfileReport report, ClientProfileReportViewState state);

    string RenderPending();

    string RenderFailure(bool canShowLastProfile);

    string Css { get; }
  }
}
