/*
 * Loads every client of the accounting office from the iKsiegowosc24 service inside a wait window.
 * It first asks for one row only to read TotalRowCount, then requests exactly that many rows in a
 * second call. An exception is captured inside the callback and checked after the wait, where it
 * is logged and turned into a null result. An office with no clients gets an empty list instead.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Logic;
using iKsiegowosc24Service;

namespace Optima.Common.View.iKsg24
{
    public class iKsg24ApiTools
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(iKsg24ApiTools));

        /// <summary>
        /// 5 * 1024 * 1024 = 5242880 bytes per attachment. The field is static but not readonly.
        /// </summary>
        public static int MAX_ATTACHMENT_FILE_SIZE = 5 * 1024 * 1024; //5MB to domyślny limit per załącznik
        /// <summary>
        /// This is computed once at type initialisation from the field above, 5242880 / 1048576 =
        /// 5, and is not recomputed if that field changes later.
        /// </summary>
        public static int MAX_ATTACHMENT_FILE_SIZE_MB = MAX_ATTACHMENT_FILE_SIZE / (1024 * 1024);

        public static List<OfficeClient> LoadAllOfficeClients(OptimaContext _optimaContext)
        {
            List<OfficeClient> result = new List<OfficeClient>();
            Exception exc = null;

            _optimaContext.LogManager.StartOpenWait(Properties.iKsiegowosc24Resources.ConnectingToDalnerixServer, () =>
            {
                try
                {
                    // Only TotalRowCount from this probe is used. A count of 0 skips the second
                    // call and leaves result empty.
                    OfficeClientsData firstData = _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetAccountClients(0, 1);
                    if (firstData.TotalRowCount > 0)
                    {
                        OfficeClientsData allData = _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetAccountClients(0, firstData.TotalRowCount); //bez filter i sorting
                        result = allData.Clients.ToList();
                    }
                }
                catch (Exception e)
                {
                    exc = e;
                }
            });

            // exc is read only after StartOpenWait returns, so this check relies on the callback
            // having run by then.
            if (exc != null)
            {
                _logger.Error("Wystąpił błąd przy ładowaniu listy klientów biura rachunkowego iKsiegowosc24", exc);
                return null;
            }

            return result;
        }
    }
}
