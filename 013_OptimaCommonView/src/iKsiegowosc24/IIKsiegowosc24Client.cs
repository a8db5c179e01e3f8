// Contracts of the Optima.Core iKsiegowosc24 sync (the Optima.Core library is not in this repository): the client the sync
// hands its data to (013 DesktopIKsiegowosc24Client implements it over the iKsiegowosc24 web service) and the data it hands.
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Core.IKsiegowosc24
{
    public interface IIKsiegowosc24Client
    {
        Task SyncOperatorsAsync(Sync.Operators.Models.OperatorsSyncData data, CancellationToken cancellationToken);

        Task SyncClientsAsync(Sync.Clients.Models.ClientsSyncData data, CancellationToken cancellationToken);
    }
}

namespace Optima.Core.IKsiegowosc24.Sync.Operators.Models
{
    public class OperatorData
    {
        public int OperatorId { get; set; }
        public string Code { get; set; }
        public string FullName { get; set; }
        public string SsoHash { get; set; }
        public bool IsAccountingAdvisor { get; set; }
        public bool IsPayrollAdvisor { get; set; }
        public bool IsAdvisor { get; set; }
        public bool IsActive { get; set; }
    }

    public class OperatorsSyncData
    {
        public int OfficeDepartmentId { get; set; }
        public int PreviousOfficeDepartmentId { get; set; }
        public OperatorData[] Operators { get; set; }
    }
}

namespace Optima.Core.IKsiegowosc24.Sync.Clients.Models
{
    public enum DefaultAdvisorType
    {
        None,
        Accounting,
        Payroll
    }

    public class ClientData
    {
        public int ClientId { get; set; }
        public string CompanyName { get; set; }
        public string TaxId { get; set; }
        public int? AccountingAdvisorOperatorId { get; set; }
        public int? PayrollAdvisorOperatorId { get; set; }
        public DefaultAdvisorType DefaultAdvisor { get; set; }
    }

    public class ClientsSyncData
    {
        public ClientData[] Clients { get; set; }
    }
}
