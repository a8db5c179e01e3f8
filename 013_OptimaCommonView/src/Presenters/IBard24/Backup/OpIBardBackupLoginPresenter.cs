/*
 * Signs the user in to the backup service for one host and stores the resulting token under the
 * host's name. IsLocalServer resolves the host name once and caches the answer. Login first looks
 * for stored connection data for the host. If none is stored, it resolves the host's IP address,
 * asks the connector for the API address, saves that address and builds connection data from it.
 * It then generates a token from both the service credentials and the server credentials, and
 * saves the token through the token helper built from the presenter's Context.
 */
using System;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic.IBard24.Backup;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.Logic.IBard24.Backup.Helpers;
using Optima.Common.View.IBard24.Backup;
using Optima.Common.View.ViewResources;

namespace Optima.Common.View.Presenters.IBard24.Backup
{
    public class OpIBardBackupLoginPresenter : ComplexPresenter<IOpIBardBackupLoginView>
    {
        private readonly OpIBard24Connector iBard24Connector;
        private readonly OpIBard24TokenHelper tokenHelper;

        private readonly OpIBardBackupHostServerInfo serverInfo;

        /// <summary>
        /// Null until IsLocalServer is first read. It is not reset afterwards, since the server
        /// info it is derived from is readonly.
        /// </summary>
        private bool? isLocalServer;

        /// <summary>
        /// Tworzy prezentera widoku logowania do iBard
        /// </summary>
        /// <param name="view"></param>
        /// <param name="serverInfo"></param>
        public OpIBardBackupLoginPresenter(IOpIBardBackupLoginView view, OpIBardBackupHostServerInfo serverInfo) : base(view)
        {
            iBard24Connector = new OpIBard24Connector();
            this.serverInfo = serverInfo;
            this.tokenHelper = new OpIBard24TokenHelper(Context);
        }

        /// <summary>
        /// Obsługiwany serwer
        /// </summary>
        public OpIBardBackupHostServerInfo ServerInfo
        {
            get { return serverInfo; }
        }

        /// <summary>
        /// Określa, czy obsługiwany serwer jest lokalny
        /// </summary>
        public bool IsLocalServer
        {
            get
            {
                if (!isLocalServer.HasValue)
                {
                    isLocalServer = DnsHelper.IsLocalHostName(ServerInfo.Name);
                }

                return isLocalServer.Value;
            }
        }

        /// <summary>
        /// Loguje użytkownika do maszyny
        /// </summary>
        /// <param name="iBardLogin">Login do iBard24 Backup</param>
        /// <param name="iBardPassword">Hasło do iBard24 Backup</param>
        /// <param name="serverLogin">Login na serwerze</param>
        /// <param name="serverPassword">Hasło na serwerze</param>
        public void Login(string iBardLogin, string iBardPassword, string serverLogin, string serverPassword)
        {
            // Stored data is looked up by ServerInfo.Name. The same key is used when saving the
            // API address and the token below, so all three stay matched to one host.
            var connectionData = tokenHelper.GetIBardConnectionDataForServer(ServerInfo.Name, true);
            if (!connectionData.HasData)
            {
                // An empty or null result means the host could not be resolved. The error message
                // then shows VisibleName, while every lookup uses Name.
                var serverIpAddress = DnsHelper.GetIpAddressForHostName(ServerInfo.Name);
                if (string.IsNullOrEmpty(serverIpAddress))
                {
                    throw new InvalidOperationException(string.Format(OpIBardBackupLoginResources.HostConnectionError, ServerInfo.VisibleName));
                }

                var apiAddress = iBard24Connector.GetApiAddressForIp(serverIpAddress);
                // The API address is saved before the token is requested. If GenerateToken throws,
                // the address is still stored and the next Login finds connection data for this
                // host.
                tokenHelper.SaveApiAddress(ServerInfo.Name, apiAddress);

                connectionData = new OpIBard24ConnectionData(ServerInfo.Name, apiAddress, string.Empty);
            }

            // Both branches reach this point with connection data. The token is saved only if
            // generation returns without throwing.
            var token = iBard24Connector.GenerateToken(connectionData, iBardLogin, iBardPassword, serverLogin, serverPassword);
            tokenHelper.SaveToken(ServerInfo.Name, token);
        }
    }
}
