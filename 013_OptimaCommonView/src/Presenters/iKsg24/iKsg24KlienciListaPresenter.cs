/*
 * Lists the office's clients from iKsg24ApiTools.LoadAllOfficeClients as a DataTable. Each row
 * holds display text plus the raw fields that deletion needs. The row-deleting strategy removes a
 * client's order through the accounting service, not through a COM collection. It reads
 * IsActiveBool, ClientId and the order id from the DataRow passed as the key, and skips active
 * clients.
 */
using System;
using System.Data;
using iKsiegowosc24Service;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.Iwd;
using ADODB;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Properties;
using Optima.Common.View.Presenters.Strategies;
using log4net;

namespace Optima.Common.View.Presenters.iKsg24
{
    public class iKsg24KlienciListaPresenter : ProviderListPresenter<IiKsg24KlienciListaView>
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(iKsg24KlienciListaPresenter));

        #region Constructors
        public iKsg24KlienciListaPresenter(IiKsg24KlienciListaView view) : base(view)
        {
            // The strategy gets this presenter's Context and logger. It calls the service through
            // the context and logs failures to the same log.
            RowDeletingStrategy = new iKsgListaRowDeletingStrategy(Context, log);
        }
        #endregion

        public DataTable LoadOfficeClients()
        {
            this.View.CheckRestartService();

            // Column order must match the argument order of Rows.Add below.
            var result = new DataTable();

            result.Columns.Add("CompanyName", typeof(string));
            result.Columns.Add("Nip", typeof(string));
            result.Columns.Add("Email", typeof(string));
            result.Columns.Add("ClientId", typeof(int));
            result.Columns.Add("OrderId", typeof(int));
            result.Columns.Add("Branch", typeof(string));
            // Text form of the activation status, shown to the user. IsActiveBool keeps the raw
            // flag that DeleteItem reads.
            result.Columns.Add("IsActive", typeof(string)); // Status aktywacji Wymiany
            result.Columns.Add("IsActiveBool", typeof(bool));
            result.Columns.Add("ExchangeActivationDate", typeof(DateTime));
            result.Columns.Add("LicenseExpirationDate", typeof(DateTime));
            result.Columns.Add("Program", typeof(string));            
            result.Columns.Add("IsRealized", typeof(string)); // czy powiązane zamówienie jest zrealizowane, czy oczekuje na realizację
            
            var officeClients = iKsg24ApiTools.LoadAllOfficeClients(this.Context);
            // A null client list gives a null table, not an empty one.
            if (officeClients != null)
            {
                int i = 0;
                foreach (var client in officeClients)
                {
                    // Dates whose year is 2090 are replaced with DateTime.MinValue. The license
                    // type is passed through GetProgramName.
                    result.Rows.Add(client.CompanyName, client.Nip, client.Email, client.ClientId, client.OrderId, client.Branch, (client.IsActive ? iKsiegowosc24Resources.StatusWymiany_Aktywna : iKsiegowosc24Resources.StatusWymiany_Nieaktywna), client.IsActive, (client.ExchangeActivationDate.Year != 2090) ? client.ExchangeActivationDate : DateTime.MinValue
                        , (client.LicenseExpirationDate.Year != 2090) ? client.LicenseExpirationDate : DateTime.MinValue, GetProgramName(client.LicenseType)                       
                        , (client.IsRealized ? iKsiegowosc24Resources.StatusZamowienia_Zrealizowane : iKsiegowosc24Resources.StatusZamowienia_Niezrealizowane));
                    ++i;
                }

                return result;
            }
            return null;
        }

        private string GetProgramName(string _licenseType)
        {
            // The three listed license type strings map to one display name. Any other value,
            // including null, is returned unchanged.
            if (_licenseType == "Dalnerix ERP XT / ERP XT Start"
                || _licenseType == "Dalnerix ERP XT" 
                || _licenseType == "Dalnerix ERP XT Start")
            {
                return "Dalnerix Betterfly";
            }
            return _licenseType;
        }

        public bool IwdOnServerActivated => IWDHelper.IwdOnServerActivated(this.Context);
    }

    public partial class iKsgListaRowDeletingStrategy : ComBasedRowDeletingStrategy
    {
        /// <summary>
        /// Kept so DeleteOfficeClientOrder can reach the service and the wait dialog.
        /// </summary>
        private OptimaContext context;
        private ILog log;

        // Deletes through the iKsiegowosc24 service (DeleteItem), not through a COM collection.
        public iKsgListaRowDeletingStrategy(OptimaContext context, ILog log)
            : base(context.OptimaAccess, null, null)
        {
            this.context = context;
            this.log = log;
        }

        /// <summary>
        /// The key must be a DataRow from the table built by LoadOfficeClients.
        /// </summary>
        protected override void DeleteItem(object key)
        {
            bool isActive = Convert.ToBoolean((key as DataRow)["IsActiveBool"]);
            if(isActive)
            {
                // Active clients are skipped silently, with no message and no exception.
                return; //Można usunąć tylko nieaktywne IK
            }

            int clientId = Convert.ToInt32((key as DataRow)["ClientId"]);
            // "OrderID" differs in case from the added "OrderId" column. DataRow lookup by name
            // falls back to a case-insensitive match, so it still finds that column.
            int orderId = Convert.ToInt32((key as DataRow)["OrderID"]);

            DeleteOfficeClientOrder(clientId, orderId);
        }
        /// <summary>
        /// A service-reported error is logged with its header and text and turned into an
        /// exception. That exception is caught, logged again after the wait and rethrown as message
        /// 35251, the same id used for any other failure.
        /// </summary>
        public void DeleteOfficeClientOrder(int _clientId, int _orderId)
        {
            Exception error = null;
            this.context.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer,
                    () =>
                    {
                        try
                        {
                            var ommMsg = this.context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.DeleteAccountClientOrder(_clientId, _orderId);
                            if (ommMsg != null && ommMsg.Error != null)
                            {
                                log.Error($"Wystąpił błąd przy usuwaniu zamówienia spięcia klienta iKsiegowosc24: {ommMsg.Error.Header}, {ommMsg.Error.Message}");
                                throw new OptimaMessageException((OptimaMessageId)35251);
                            }                                
                        }
                        catch (Exception exp)
                        {
                            error = exp;
                        }
                    });

            if (error != null)
            {
                log.Error($"Wystąpił błąd przy usuwaniu zamówienia spięcia klienta iKsiegowosc24", error);
                throw new OptimaMessageException((OptimaMessageId)35251);
            }
        }

    }

}
