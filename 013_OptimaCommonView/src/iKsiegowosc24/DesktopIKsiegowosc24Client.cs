/*
 * Implements the sync client contract by copying core operator and client models into the
 * service's own data types and calling the iKsiegowosc24 service on a thread-pool task. Each call
 * looks the service up on OptimaContext.Instance through a null-conditional chain. If any link is
 * null, the call logs and returns a completed task, so callers see the same outcome as for a
 * successful sync. Mapping is field by field, keeps array order, and converts the advisor enum
 * explicitly.
 */
using System.Threading;
using System.Threading.Tasks;
using iKsiegowosc24Service;
using log4net;
using Optima.Common.Logic;
using Optima.Core.IKsiegowosc24;

namespace Optima.Common.View.iKsiegowosc24
{
    /// <summary>
    /// Implementacja oparta na <see cref="iKsiegowosc24Service"/>.
    /// </summary>
    public class DesktopIKsiegowosc24Client : IIKsiegowosc24Client
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(DesktopIKsiegowosc24Client));

        public Task SyncOperatorsAsync(Optima.Core.IKsiegowosc24.Sync.Operators.Models.OperatorsSyncData data, CancellationToken cancellationToken)
        {
            // Any null in the chain, from Instance to the service, yields null here instead of
            // throwing.
            var svc = OptimaContext.Instance?.OptimaAccess?.GlobalVariables?.iKsiegowosc24Service;
            if (svc == null)
            {
                _logger.Info("SyncOperatorsAsync — pominięto, iKsiegowosc24Service nie jest wystartowane");
                return Task.CompletedTask;
            }

            var serviceData = MapToService(data);
            // The token only stops the task if it is cancelled before the delegate starts. It is
            // not passed to SyncOperators, so a call that is already running is not interrupted.
            // Exceptions from the service come back through the returned task.
            return Task.Run(() => svc.SyncOperators(serviceData), cancellationToken);
        }

        public Task SyncClientsAsync(Optima.Core.IKsiegowosc24.Sync.Clients.Models.ClientsSyncData data, CancellationToken cancellationToken)
        {
            var svc = OptimaContext.Instance?.OptimaAccess?.GlobalVariables?.iKsiegowosc24Service;
            if (svc == null)
            {
                _logger.Info("SyncClientsAsync — pominięto, iKsiegowosc24Service nie jest wystartowane");
                return Task.CompletedTask;
            }

            var serviceData = MapToService(data);
            return Task.Run(() => svc.SyncClients(serviceData), cancellationToken);
        }

        /// <summary>
        /// src.Operators must not be null, and neither may any of its elements. The output array
        /// has the same length and order, so index i in the result matches index i in the source.
        /// </summary>
        private static OperatorsSyncData MapToService(Optima.Core.IKsiegowosc24.Sync.Operators.Models.OperatorsSyncData src)
        {
            var operators = new OperatorData[src.Operators.Length];
            for (var i = 0; i < src.Operators.Length; i++)
            {
                var op = src.Operators[i];
                operators[i] = new OperatorData
                {
                    OperatorId = op.OperatorId,
                    Code = op.Code,
                    FullName = op.FullName,
                    SsoHash = op.SsoHash,
                    IsAccountingAdvisor = op.IsAccountingAdvisor,
                    IsPayrollAdvisor = op.IsPayrollAdvisor,
                    IsAdvisor = op.IsAdvisor,
                    IsActive = op.IsActive
                };
            }

            // Both the current and the previous department id are sent, so the service gets the
            // old value alongside the new one.
            return new OperatorsSyncData
            {
                OfficeDepartmentId = src.OfficeDepartmentId,
                PreviousOfficeDepartmentId = src.PreviousOfficeDepartmentId,
                Operators = operators
            };
        }

        /// <summary>
        /// It follows the same shape as the operator mapping. Each client's DefaultAdvisor goes
        /// through MapDefaultAdvisor and is not cast.
        /// </summary>
        private static ClientsSyncData MapToService(Optima.Core.IKsiegowosc24.Sync.Clients.Models.ClientsSyncData src)
        {
            var clients = new ClientData[src.Clients.Length];
            for (var i = 0; i < src.Clients.Length; i++)
            {
                var c = src.Clients[i];
                clients[i] = new ClientData
                {
                    ClientId = c.ClientId,
                    CompanyName = c.CompanyName,
                    TaxId = c.TaxId,
                    AccountingAdvisorOperatorId = c.AccountingAdvisorOperatorId,
                    PayrollAdvisorOperatorId = c.PayrollAdvisorOperatorId,
                    DefaultAdvisor = MapDefaultAdvisor(c.DefaultAdvisor)
                };
            }

            return new ClientsSyncData { Clients = clients };
        }

        /// <summary>
        /// Mapping by member name means the result does not depend on the two enums sharing numeric
        /// values.
        /// </summary>
        private static DefaultAdvisorType MapDefaultAdvisor(Optima.Core.IKsiegowosc24.Sync.Clients.Models.DefaultAdvisorType value)
        {
            switch (value)
            {
                case Optima.Core.IKsiegowosc24.Sync.Clients.Models.DefaultAdvisorType.None:
                    return DefaultAdvisorType.None;
                case Optima.Core.IKsiegowosc24.Sync.Clients.Models.DefaultAdvisorType.Accounting:
                    return DefaultAdvisorType.Accounting;
                case Optima.Core.IKsiegowosc24.Sync.Clients.Models.DefaultAdvisorType.Payroll:
                    return DefaultAdvisorType.Payroll;
                // Any value outside the three named members, such as an integer cast to the enum,
                // becomes None.
                default:
                    return DefaultAdvisorType.None;
            }
        }
    }
}
