/*
 * Presenter for registering an office client with the accounting exchange service. The office
 * branch list is fetched through the service into cachedOfficeBranches, keyed by branch id.
 * GetOfficeBranchId and GetBranchNameFromConfig search only that cache, so they find nothing until
 * LoadOfficeBranches has run. Save normalizes the NIP, checks the service's existing client list
 * for a duplicate, then adds the client. It returns a client id, or -1 on error, duplicate or
 * service rejection. Service calls run inside StartOpenWait, with exceptions caught into a local
 * and handled after the wait returns.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.Iwd;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.Exceptions;
using iKsiegowosc24Service;
using AdeClient;
using System.Linq;
using Optima.Common.View.iKsg24;
using log4net;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters.iKsg24
{
    public class iKsg24KlienciEdycjaPresenter : Presenter<IiKsg24KlienciEdycjaView>
    {
        /// <summary>
        /// Display strings for the two program choices. Save compares the selected text with
        /// Programy_DalnerixERPOptima to choose between a client id and an e-mail login.
        /// </summary>
        public string Programy_DalnerixMojeBR_lub_DalnerixERPXT;
        public string Programy_DalnerixERPOptima;

        /// <summary>
        /// Entries are only ever added and never removed. A branch that later disappears on the
        /// server stays in the cache for this presenter's lifetime.
        /// </summary>
        private Dictionary<int, OfficeBranch> cachedOfficeBranches; // Dictionary<BranchId, OfficeBranch>
        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(iKsg24KlienciEdycjaPresenter));
        /// <summary>
        /// Created on first use by OpenClientService and then reused.
        /// </summary>
        private AdeClient.IAdmin adminIkAccess;

        #region Constructors
        public iKsg24KlienciEdycjaPresenter(IiKsg24KlienciEdycjaView view) : base(view)
        {
            Programy_DalnerixMojeBR_lub_DalnerixERPXT = iKsiegowosc24Resources.Programy_MojeBR_lub_DalnerixERPXT;
            Programy_DalnerixERPOptima = iKsiegowosc24Resources.Programy_DalnerixERPOptima;

            cachedOfficeBranches = new Dictionary<int, OfficeBranch>();
        }
        #endregion

        public string GetBranchNameFromConfig()
        {
            // OpenClientService runs inside the wait wrapper, so adminIkAccess exists by the next
            // line.
            OpenAccountForClients(() => OpenClientService());
            // Ids below 1 become 0, so only a positive current account id leads to a branch
            // lookup.
            int accountId = (adminIkAccess.CurrentAccountId < 1) ? 0 : adminIkAccess.CurrentAccountId;

            if (accountId > 0)
            {
                try
                {
                    // Matches on Symbol, whereas GetOfficeBranchId matches on Name. With no match,
                    // FirstOrDefault yields a default pair whose Value is null.
                    var accountBranch = cachedOfficeBranches.FirstOrDefault(x => x.Value.Symbol == adminIkAccess.CurrentDivisionSymbol);

                    if (accountBranch.Value != null)
                    {
                        return accountBranch.Value.Name;
                    }
                }
                catch (Exception exc)
                {
                    // The error is logged and not rethrown, so the caller gets an empty string.
                    log.Error($"Nie udało się pobrać oddziału o symbolu {adminIkAccess.CurrentDivisionSymbol}, wybranym w konfiguracji IWD.", exc);
                }
            }

            return string.Empty;
        }

        #region Load data
        private void OpenClientService()
        {
            if (this.adminIkAccess == null)
            {
                // A COM session is opened from the current login and used to create the admin
                // object by its ProgID. The object then receives the same login.
                CDNBase.AdoSession AdoSession = this.Context.LoginData.Login.CreateSession();
                this.adminIkAccess = (AdeClient.IAdmin)((CDNBase.IAdoSession)AdoSession).CreateObject("AdeClient.CommunicationAdmin", null);
                this.adminIkAccess.SetLogin(Context.LoginData.Login);
            }
        }
        private void OpenAccountForClients(Action _action)
        {
            Context.LogManager.StartOpenWait("Pobieranie informacji z serwera DalneRix.", _action, LogAdviseThreading.SingleThread);
        }

        public List<string> LoadOfficeBranches()
        {
            this.View.CheckRestartService();
            var result = new List<string>();
            Exception error = null;

            this.Context.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer,
                    () =>
                    {
                        try
                        {
                            var officeBranches = this.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetAccountClientsBranches();
                            foreach (OfficeBranch ob in officeBranches)
                            {
                                // Ids already cached are skipped, so repeated loads do not make
                                // Dictionary.Add throw on a duplicate key.
                                if (!cachedOfficeBranches.ContainsKey(ob.Id))
                                {
                                    cachedOfficeBranches.Add(ob.Id, ob);
                                }
                            }

                            // Returns the names of every cached branch, including any kept from
                            // earlier loads.
                            result = cachedOfficeBranches.Select(x => x.Value.Name).ToList();
                        }
                        catch(Exception exp)
                        {
                            error = exp;
                        }
                    }
                );

            if (error != null)
            {
                log.Error("Wystąpił błąd przy ładowaniu listy oddziałów biura rachunkowego iKsiegowosc24", error);
                // Null signals failure. An empty list means the load worked but there are no
                // branches.
                return null;
            }

            return result;
        }
        public int GetOfficeBranchId(string _searchFor)
        {
            // Null or empty input gives -1.
            if (string.IsNullOrEmpty(_searchFor))
            {
                return -1;
            }
            // A name not in the cache gives 0, the default int key. Example: "Branch A" with id 7
            // cached gives 7, an unknown name gives 0.
            return cachedOfficeBranches.FirstOrDefault(x => x.Value.Name == _searchFor).Key; //zwróci default, w razie nie odnalezienia branchId                
        }

        public List<string> LoadPrograms()
        {
            return new List<string> { iKsiegowosc24Resources.Programy_MojeBR_lub_DalnerixERPXT, iKsiegowosc24Resources.Programy_DalnerixERPOptima };
        }
        #endregion

        #region Properties

        // Baza Firmowa BR
        public bool CzyBazaBR
        {
            get
            {
                // True when the logged-in company id equals the BazaFirmowaBiura configuration
                // value.
                return (this.Context.LoginData.CompanyId == this.Context.ConfigAccess.GetIntValue("BazaFirmowaBiura"));
            }
        }

        //Sprawdzamy czy wymiana jest typu IWD
        public bool CzyIWD
        {
            get
            {
                // True when the exchange type for the current company is greater than 0. The join
                // excludes rows whose base has Baz_Nieaktywna set.
                return (this.Context.Data.SqlUtils.GetSqlInt(string.Format("SELECT UKn_TypWymiany FROM CDN.UwdKonfig INNER JOIN CDN.Bazy ON UKn_BazID=Baz_BazID AND Baz_Nieaktywna=0 WHERE Baz_BazID = {0}", this.Context.LoginData.CompanyId), true) > 0);
            }
        }

        #endregion


        public int Save(string _nip, string _clientLoginOrClientId, int _exchangeBranchId, string _selectedCompanySystem, string _officeContactEmail, string _officeContactPerson)
        {
            string nip = _nip;
            // Programy_DalnerixERPOptima: Przekazujemy clientId
            // Programy_MojeBR_lub_DalnerixERPXT: Przekazujemy email
            string clientEmail = (_selectedCompanySystem == Programy_DalnerixERPOptima) ? string.Empty : _clientLoginOrClientId;
            // This conversion runs outside the try block, so non-numeric input with the Optima
            // program throws to the caller.
            int clientId = (_selectedCompanySystem == Programy_DalnerixERPOptima) ? Convert.ToInt32(_clientLoginOrClientId) : 0;
            int result = -1;

            nip = IWDHelper.NormalizeNip(nip);
            Exception error = null;
            ExchangeActivatedResponse resultResponse = null;
            bool removeFromExchangeClients = false;
            View.CheckRestartService();
            this.Context.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer,
                    () =>
                    {
                        try
                        {
                            // A false result means a matching client already exists and a message
                            // has been shown. In that case the flag is set and nothing is added.
                            if (!CheckClientAlreadyIsRealized(nip, clientEmail, clientId))
                            {
                                removeFromExchangeClients = true;
                            }
                            else
                            {
                                // The service receives "Optima" or "Xt" rather than the display
                                // text.
                                var selectedCompanySystem = _selectedCompanySystem == iKsiegowosc24Resources.Programy_DalnerixERPOptima ? "Optima" : "Xt";
                                resultResponse = this.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service
                                    .AddAccountClient(new NewOfficeClient { Nip = nip, Login = clientEmail, CompanyClientId = clientId, ExchangeBranchId = _exchangeBranchId
                                    , SelectedCompanySystem = selectedCompanySystem, OfficeContactEmail=_officeContactEmail,OfficeContactPerson=_officeContactPerson, Source="URL" });
                            }
                        }
                        catch (Exception exp)
                        {
                            error = exp;
                        }
                    });

            if (error != null)
            {
                log.Error("Wystąpił błąd przy ładowaniu listy klientów biura rachunkowego iKsiegowosc24", error);
                return result; //-1
            }

            if (removeFromExchangeClients)
            {
                return -1;
            }

            // A message is shown only when Success is null and Error is set. Its header and text
            // are passed as message parameters.
            if (resultResponse?.Success == null && resultResponse?.Error != null)
            {
                Context.MessageShower.ShowMessage((OptimaMessageId)35254,
                    new MessageParameter("errorHeader", resultResponse.Error.Header),
                    new MessageParameter("errorMessage", resultResponse.Error.Message));
                return -1;
            }

            // For the Optima program, the returned id is the one the user typed, not the one in
            // the response.
            if (_selectedCompanySystem == Programy_DalnerixERPOptima)
                return Convert.ToInt32(_clientLoginOrClientId);

            return resultResponse.ClientId;
        }

        private bool CheckClientAlreadyIsRealized(string _nip, string _email, int _clientId)
        {
            string nip = IWDHelper.NormalizeNip(_nip);
            // Incomplete input counts as "no duplicate" and returns true, so Save goes on to
            // AddAccountClient without a list check.
            if (string.IsNullOrEmpty(nip) || (string.IsNullOrEmpty(_email) && _clientId == 0))
            {
                return true;
            }

            // E-mails are compared after upper-casing both sides, which makes the match
            // case-insensitive.
            string upperEmail = _email.ToUpper();
            List<OfficeClient> exchangeClients = iKsg24ApiTools.LoadAllOfficeClients(Context);
            foreach (var client in exchangeClients)
            {
                // Both NIPs are normalized before comparison, so formatting differences do not
                // hide a duplicate.
                if (IWDHelper.NormalizeNip(client.Nip) == nip)
                {
                    if ((!string.IsNullOrEmpty(_email) && client.Email.ToUpper() == upperEmail) ||
                        (_clientId != 0 && client.ClientId == _clientId))
                    {
                        // The message shown depends on whether the match was made by e-mail or by
                        // client id.
                        if (!string.IsNullOrEmpty(_email))
                        {
                            Context.MessageShower.ShowMessage((OptimaMessageId)35263);
                        }
                        else
                        {
                            Context.MessageShower.ShowMessage((OptimaMessageId)35264);
                        }

                        return false;
                    }
                }
            }

            return true;
        }
    }
}
