/*
 * Supports the new-thread form of the iKsg24 chat. It loads office clients into a display list,
 * maps a chosen display string back to a client id, and sends a new mailbox thread through the
 * iKsiegowosc24Service held in the context's global variables. The officeClients dictionary is
 * shared between LoadOfficeClients and GetRecipcientId, so GetRecipcientId can resolve only names
 * that a load has already added. Calls that reach the service first call View.CheckRestartService.
 */
using Optima.Common.View.iKsg24;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using log4net;
using iKsiegowosc24Service;

namespace Optima.Common.View.Presenters.iKsg24
{
    public class iKsg24ChatNowyWatekPresenter : Presenter<IiKsg24ChatNowyWatekView>
    {
        /// <summary>
        /// Maps client id to the display text "CompanyName (Email)". It lives as long as the
        /// presenter and is never cleared.
        /// </summary>
        private Dictionary<int,string> officeClients = new Dictionary<int,string>();
        private static readonly ILog _logger = LogManager.GetLogger(typeof(iKsg24ChatNowyWatekPresenter));
        
        public iKsg24ChatNowyWatekPresenter(IiKsg24ChatNowyWatekView view)
            : base(view)
        {
        }

        /// <summary>
        /// Returns null when the service returns null, otherwise all display strings collected so
        /// far. _clientNdx is -1 unless the requested id is positive and is added during this call.
        /// </summary>
        public List<string> LoadOfficeClients(int _clientId, out int _clientNdx)
        {
            _clientNdx = -1;
            View.CheckRestartService();
            List<OfficeClient> allOfficeClients = iKsg24ApiTools.LoadAllOfficeClients(Context);

            if(allOfficeClients != null)
            {
                foreach (var client in allOfficeClients)
                {
                    // Ids already present are skipped, so repeated loads do not duplicate entries;
                    // they also leave _clientNdx at -1 for a client added by an earlier call.
                    if (!officeClients.ContainsKey(client.ClientId))
                    {
                        officeClients.Add(client.ClientId, $"{client.CompanyName} ({client.Email})");

                        // Example: if ids 7 and 9 are added in that order and _clientId is 9,
                        // Count is 2 at that moment, so _clientNdx becomes 1.
                        if (_clientId > 0 && client.ClientId == _clientId)
                            _clientNdx = officeClients.Count - 1;
                    }
                }

                return officeClients.Values.ToList();
            }

            return null;
        }

        public int GetRecipcientId(string _searchFor)
        {
            if (string.IsNullOrEmpty(_searchFor))
                return -1;

            // Returns the first entry whose text matches. With no match, FirstOrDefault yields a
            // default pair, so the result is 0 rather than -1.
            return officeClients.FirstOrDefault(x => x.Value == _searchFor).Key;
        }

        public bool AddNewThread(int _recipientClientId, string _subject, string _message, string _attachmentFileName, string _attachmentFileContent, int _attachmentFileSize)
        {
            View.CheckRestartService();
            Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.AddMailboxThread(_recipientClientId, _subject, _message, _attachmentFileName, _attachmentFileContent, _attachmentFileSize);
            // Returns true once the service call completes; any exception thrown by the call
            // propagates to the caller instead.
            return true;
        }
    }
}
