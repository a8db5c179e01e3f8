/*
 * Asynchronously looks up a taxpayer's VAT registry status by NIP, and the white-list status of
 * the account numbers passed with it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.AiAgent.ClientProfile.Models;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Registry
{
  public interface ITaxpayerRegistryVerifier
  {
    Task<VatRegistryStatus> GetVatStatusAsync(string nip, CancellationToken cancellationToken);

    Task<IList<WhiteListAccountStatus>> GetWhiteListStatusesAsync(
      string nip, IList<string> accountNumbers, CancellationToken cancellationToken);
  }
}
