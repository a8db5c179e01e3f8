/*
 * Turns bank events from the cdn.BnkZdarzenia table into payment objects for a remote payments
 * service, sends them, and marks the sent rows as transferred; it also cancels single payments and
 * sends counterparties. For each event ID, the event's document type picks a SQL query that joins
 * the event to its source document, bank account and counterparty, all returning the same column
 * aliases. ToPayment then maps that row, with GetPaymentType choosing the type label. Every remote
 * call builds a fresh service wrapper from the shared flurlClient and accessToken fields and
 * copies both back in a finally block, so the next call reuses the same HTTP client and token.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Optima.Common.DataAccess.Querying;
using System.Linq;
using System.Text;
using ApfinoService.Wrapper.Payments;
using System.Data;
using ApfinoService.Model;
using System.Windows.Forms;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using ApfinoService.Wrapper.Counterparties;
using ApfinoService.Errors;
using Optima.Common.Exceptions;

namespace Optima.Common.Logic.Apfino
{
    public partial class ApfinoOptimaWrapper
    {
        /// <summary>
        /// Returns the number of payments loaded, not the number the service confirmed, or 0 when
        /// nothing was loaded or any step failed. Failures never escape: the outer catch stores
        /// them in _ex and logs them, including the access-denied exception that the inner catch
        /// rethrows. _wyslaneZdarzeniaKBImportIDs stays null unless the transfer succeeded.
        /// </summary>
        private int TransferInvoicesPriv(int[] _zdarzeniaKBIDs, bool _throwNoAccountingOfficeException, out List<string> _wyslaneZdarzeniaKBImportIDs, out bool _noAuth, out Exception _ex)
        {
            _noAuth = false;
            bool throwNoAccountingOfficeException = _throwNoAccountingOfficeException;
            bool throwNoAccountingOfficeExceptionLocal = _throwNoAccountingOfficeException;
            
            // Created before the try so that the finally block can read the client and token back
            // even when loading fails.
            var wrapper = new ApfinoServiceWrapperPayments(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, _throwNoAccountingOfficeException);

            _wyslaneZdarzeniaKBImportIDs = null;
            _ex = null;

            try
            {
                logger.Debug(string.Format("TransferInvoicesPriv - START, _zdarzeniaKBIDs.Length = {0}", _zdarzeniaKBIDs.Length));

                // Events that fail ShouldTransferPayment or have no matching row are dropped here,
                // so payments may be shorter than _zdarzeniaKBIDs.
                var payments = LoadPayments(_zdarzeniaKBIDs);

                if (payments == null || payments.Length == 0)
                    return 0;

                logger.Debug(string.Format("(po odfiltrowaniu) payments.Length = {0}", payments.Length));

                bool success = false;
                bool transferedInvocesMayBeLost = false;

                List<List<string>> transferedPackages = null;

                try
                {
                    // The wrapper sets transferedInvocesMayBeLost through the ref parameter. It
                    // returns the transferred import row IDs grouped in packages, which
                    // SaveApfinoTransferProps and FlattenMappedRowIds both consume.
                    transferedPackages = wrapper.TransferPayments(payments, ref transferedInvocesMayBeLost);
                    success = true;
                }
                catch (AuthClientAccessDeniedException)
                {
                    // _noAuth is set before any rethrow, so callers see it even though the
                    // exception is then caught by the outer handler.
                    _noAuth = true;
                    if (throwNoAccountingOfficeExceptionLocal)
                        throw;
                    else
                        return 0;
                }
                catch (Exception ex)
                {
                    _ex = ex;
                    // Unlike the access-denied case, other transfer errors go through
                    // HandleApfinoException, and the method returns 0 without marking any rows.
                    HandleApfinoException(ex, optimaContext, throwNoAccountingOfficeException);
                    return 0;
                }

                if (success)
                {
                    logger.Debug(string.Format("SaveApfinoTransferPropsInBnkZdarzenia, transferredPackages.Count = {0}", transferedPackages.Count));
                    
                    // Marking rows with status 1 must follow a successful transfer.
                    // ShouldTransferPayment only accepts status null, 0 or 2, so marked events are
                    // skipped on the next run.
                    SaveApfinoTransferProps(transferedPackages);
                    _wyslaneZdarzeniaKBImportIDs = FlattenMappedRowIds(payments.Select(x => (IdentificableWihName)x).ToArray(), transferedPackages);
                    
                    // This warning is raised only after the rows were saved, so the sent packages
                    // are already recorded when the message is handled.
                    if (transferedInvocesMayBeLost)
                        HandleApfinoException(new OptimaMessageException((OptimaMessageId)35042), optimaContext, throwNoAccountingOfficeException);

                    return payments.Length;
                }

                return 0;
            }
            catch (Exception ex)
            {
                _ex = ex;
                logger.Error("Wystąpił błąd przy przekazywaniu płatności do platformy usług finansowych Dalnerix Apfino.", ex);
                return 0;
            }
            finally
            {
                // Copied back on every exit path so the next wrapper reuses the HTTP client and
                // any token refreshed during this call.
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Each package is updated and logged on its own. A failed UPDATE is logged and the loop
        /// moves on, so earlier packages stay marked even when later ones fail.
        /// </summary>
        private void SaveApfinoTransferProps(List<List<string>> _transferedPackages)
        {
            string operationName = "Dalnerix Apfino - synchronizacja płatności";

            foreach (var package in _transferedPackages)
            {
                StringBuilder sbIds = new StringBuilder();
                bool first = true;
                foreach (var id in package)
                {
                    sbIds.Append((!first ? "," : "") + id.ToSql2());
                    first = false;
                }

                // This filter drives the UPDATE. The hand-built list below is sent as text to the
                // operation register procedure, which takes its own @Where string.
                string importRowIdsSqlFilter = optimaContext.Data.Where.In("BZd_ImportRowId", package.ToArray()).ToString(); // multi Field
                string opisReOperacji = "BZd_ImportRowId IN (" + sbIds.ToString() + ")"; // single Field

                bool saveWasSuccess = false;
                try
                {
                    // Sets the transfer status to 1 and stamps the modifying operator's ID, code
                    // and surname, taken from the current login, on every row of the package.
                    optimaContext.Data.SqlUtils.ExecuteSqlQuery(null
                        + "UPDATE cdn.BnkZdarzenia SET BZd_ApfinoStat = 1, "
                        + "BZd_TS_Mod = GETDATE(), "
                        + "BZd_OpeModID = " + optimaContext.LoginData.OperatorId + ", "
                        + "BZd_OpeModKod = " + optimaContext.OptimaAccess.LoginInfo.OperatorParam.Akronim.ToSql() + ", "
                        + "BZd_OpeModNazwisko = " + optimaContext.OptimaAccess.LoginInfo.OperatorParam.Nazwisko.ToSql() + " "
                        + "WHERE " + importRowIdsSqlFilter
                        );
                    saveWasSuccess = true;
                }
                catch (Exception ex)
                {
                    logger.Error("Błąd zapisu do tabeli cdn.BnkZdarzenia w związku z operacją " + operationName + ".", ex);
                }

                // The register entry is written only when the UPDATE succeeded, so it never
                // describes rows that were left unchanged.
                if (saveWasSuccess) // Zapis do Rejestru operacji
                {
                    try
                    {
                        // The procedure receives table and column names as text plus the @Where
                        // filter, and resolves the affected event rows itself. An error here is
                        // only logged and does not undo the UPDATE above.
                        optimaContext.Data.SqlUtils.ExecuteSqlQuery("cdn.RejestrOperacjiDodajEx "
                            + $" @ObiektTyp = {(int)OptimaType.OptimaObjectType_ZdarzenieKB}, @ObiektSubTyp = 0, @ObiektID = 'BZd_BZdID', @ObiektNazwa = 'BZd_Numer', "
                            + "@OperacjaTyp = 2, @Opis = '''Apfino - synchronizacja''', @From = 'cdn.BnkZdarzenia', @Where = '" + opisReOperacji + "'", false);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru faktur w związku z operacją " + operationName + ".", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when no event qualifies; TransferInvoicesPriv
        /// treats both the same way.
        /// </summary>
        private ApfinoService.Model.Payment[] LoadPayments(int[] _zdarzeniaKBIDs)
        {
            List<ApfinoService.Model.Payment> payments = new List<ApfinoService.Model.Payment>();

            foreach (var zdarzenieKBID in _zdarzeniaKBIDs)
            {
                var payment = LoadPayment(zdarzenieKBID);
                if (payment != null)
                    payments.Add(payment);
            }

            if (payments.Count == 0)
                return null;
            else
                return payments.ToArray();
        }
        /// <summary>
        /// Pipeline for one event: read its document type, fetch the joined row for that type,
        /// apply the transfer filter, then map the row. A null at any step drops the event.
        /// </summary>
        private ApfinoService.Model.Payment LoadPayment(int _zdarzenieKBID)
        {
            // The ID is an int, so concatenating it into the SQL yields a plain numeric literal.
            int typDokumentu = optimaContext.Data.SqlUtils.GetSqlInt("SELECT BZd_DokumentTyp FROM cdn.BnkZdarzenia WHERE BZd_BZdID = " + _zdarzenieKBID, false);

            var dataRow = GetPaymentRowByDocType(typDokumentu, _zdarzenieKBID);

            if (dataRow == null)
                return null;

            if (!ShouldTransferPayment(dataRow))
                return null;

            return ToPayment(dataRow);
        }


        /// <summary>
        /// Accepts an event only when three things hold: its transfer status is null, 0 or 2,
        /// BZd_Stan is above 0, and BZd_DokumentTyp is not 8. For example, status 1 (already sent)
        /// returns false however the other columns look.
        /// </summary>
        private bool ShouldTransferPayment(DataRow dataRow)
        {
            if (IsNullOrZeroValue(dataRow["BZd_ApfinoStat"]) || Convert.ToInt32(dataRow["BZd_ApfinoStat"]) == 2)
                if (Convert.ToInt32(dataRow["BZd_Stan"]) > 0)
                    if(Convert.ToInt32(dataRow["BZd_DokumentTyp"]) != 8)
                        return true;
            
            return false;
        }


        /// <summary>
        /// Entry point for the SOA sync. It passes true as the throw flag to CancelPaymentPriv, and
        /// catches anything that still escapes, such as an exception from HandleApfinoException,
        /// reporting it through _ex and a false result.
        /// </summary>
        public bool CancelPaymentForSOA(string _zdarzenieKBImportRowID, out Exception _ex)
        {
            _ex = null;

            try
            {
                return CancelPaymentPriv(_zdarzenieKBImportRowID, true, out _ex);
            }
            catch (Exception exc)
            {
                _ex = exc;
                logger.Error("Synchronizacja SOA. Błąd anulowania płatności " + _zdarzenieKBImportRowID + " do Dalnerix Apfino.", exc);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the wrapper's CancelPayment call completed. On failure the
        /// exception is logged, stored in _ex and passed to HandleApfinoException with the caller's
        /// flag.
        /// </summary>
        private bool CancelPaymentPriv(string _zdarzenieKBImportRowID, bool _throwNoAccountingOfficeException, out Exception _ex)
        {
            // The wrapper's own last flag is always false here, whatever
            // _throwNoAccountingOfficeException the caller passed.
            var wrapper = new ApfinoServiceWrapperPayments(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);

            _ex = null;

            bool success = false;
            try
            {
                wrapper.CancelPayment(_zdarzenieKBImportRowID);
                success = true;
            }
            catch (Exception ex)
            {
                _ex = ex;
                logger.Error("Wystąpił błąd przy anulowaniu płatności " + _zdarzenieKBImportRowID + " na platformie usług finansowych Dalnerix Apfino.", ex);
                HandleApfinoException(ex, optimaContext, _throwNoAccountingOfficeException);
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }

            return success;
        }



        /// <summary>
        /// Chooses the query that supplies the source document's import ID and type for an event.
        /// Types not listed return null, so LoadPayment skips those events.
        /// </summary>
        private DataRow GetPaymentRowByDocType(int _typDokumentu, int _zdarzenieKBID)
        {
            switch (_typDokumentu)
            {
                // Trade documents need a dedicated query because corrections must be joined back
                // to their original document.
                case (int)TypDokumentuKB.Rozrachunek:
                    return GetTradeDocumentPaymentRow(_zdarzenieKBID, (int)TypDokumentuKB.Rozrachunek);

                case (int)TypDokumentuKB.VATvPlatnosci:
                    return GetDocumentPaymentRow(_zdarzenieKBID, (int)TypDokumentuKB.VATvPlatnosci, "VatNag", "VaN", "Typ");

                case (int)TypDokumentuKB.EwidencjaVAT:
                    return GetDocumentPaymentRow(_zdarzenieKBID, (int)TypDokumentuKB.EwidencjaVAT, "EwidDodNag", "EDN", "Typ");

                case (int)TypDokumentuKB.Deklaracja:
                    return GetDocumentPaymentRow(_zdarzenieKBID, (int)TypDokumentuKB.Deklaracja, "DeklNag", "DkN", "TypDeklar");

                case (int)TypDokumentuKB.BankoweOperacjeWaluta:
                case (int)TypDokumentuKB.BankoweRozliczenieKursowe:
                    return GetDocumentPaymentRow(_zdarzenieKBID, _typDokumentu, "BOElem", "BOE", "");

                case (int)TypDokumentuKB.DekretyBanku:
                case (int)TypDokumentuKB.DekretyKosztow:
                    return GetDocumentPaymentRow(_zdarzenieKBID, _typDokumentu, "DekretyElem", "DeE", "");

                case (int)TypDokumentuKB.NotaObciazeniowaOdsetkowa:
                    return GetDocumentPaymentRow(_zdarzenieKBID, _typDokumentu, "NotyOdsNag", "NoN", "");

                case (int)TypDokumentuKB.Manualne:
                    return GetOtherPaymentRow(_zdarzenieKBID);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Self-joins cdn.TraNag: A is the event's own document and K is the document that
        /// A.TrN_ZwrID points to. K supplies KorektaOrgImportRowID and KorektaOrgTypDokumentu,
        /// which ToPayment reads when Korekta is non-zero. IsNull turns missing values into '' or
        /// 0.
        /// </summary>
        private DataRow GetTradeDocumentPaymentRow(int _zdarzenieKBID, int _typDokumentu)
        {
            // BnkRachunki and PodmiotyView are inner joins, so an event without a matching account
            // or counterparty yields no row and a null result. The account number is returned only
            // for virtual accounts; otherwise it is an empty string.
            string sql = $@"SELECT 
                BnkZdarzenia.*, 
                ImportRowId = A.TrN_ImportRowId, TypDokumentu = A.TrN_TypDokumentu, 
                Korekta = A.TrN_Korekta, KorektaOrgImportRowID = IsNull(K.TrN_ImportRowID, ''), KorektaPrzyczyna = IsNull(A.TrN_KorektaZTytulu, ''), KorektaOrgTypDokumentu = IsNull(K.TrN_TypDokumentu, 0), 
                BRa_BRaID, 
                BRa_RachunekNr = CASE BRa_Typ WHEN {(int)TypRachunkuKB.Wirtualny} THEN BRa_RachunekNr ELSE '' END, 
                Pod_Nazwa1, Pod_Nazwa2, Pod_Nazwa3, Pod_NIP, Pod_NipKraj, Pod_KodPocztowy, Pod_Ulica, Pod_NrDomu, Pod_NrLokalu, Pod_Miasto, Pod_Wojewodztwo, Pod_Kraj 
                FROM cdn.BnkZdarzenia 
                LEFT OUTER JOIN cdn.TraNag A ON BZd_DokumentTyp = {_typDokumentu} AND A.TrN_TrNID = BZd_DokumentID 
                LEFT OUTER JOIN cdn.TraNag K ON K.TrN_TrNID = A.TrN_ZwrID 
                JOIN cdn.BnkRachunki ON BRa_BRaID = BZd_BRaID 
                JOIN CDN.PodmiotyView ON Pod_PodmiotTyp = BZd_PodmiotTyp AND Pod_PodId = BZd_PodmiotID 
                WHERE {optimaContext.Data.Where.Equals("BZd_BZdID", _zdarzenieKBID)}";

            var dataTable = optimaContext.Data.SqlUtils.GetSqlDataTable(sql, false);

            return (dataTable?.Rows.Count > 0
                ? dataTable?.Rows[0]
                : null);
        }
        /// <summary>
        /// Builds one query shape for several source tables, using the same column aliases as the
        /// other row queries so that ToPayment and GetPaymentType can read any of them. Example:
        /// for VatNag with prefix VaN and column Typ, ImportRowId is VaN_ImportRowId, TypDokumentu
        /// is VaN_Typ, and the join uses VaN_VaNID.
        /// </summary>
        private DataRow GetDocumentPaymentRow(int _zdarzenieKBID, int _typDokumentu, string _table, string _idPrefix, string _typDokumentuKolumna)
        {
            string importRowIdKolumna = _idPrefix + "_ImportRowId";

            // These three tables contribute no import ID. The empty string later makes ToPayment
            // fall back to the payment's own ID as DocumentId.
            if (_table == "BOElem" || _table == "DekretyElem" || _table == "NotyOdsNag")
                importRowIdKolumna = "''";

            string typDokumentuKolumna;

            // For these two tables the type is derived from the event direction as 1, -1 or 0.
            // GetBalanceDirectionType later compares that value with the KierunekKB values. An
            // empty _typDokumentuKolumna gives a constant 0.
            if (_table == "BOElem" || _table == "DekretyElem")
                typDokumentuKolumna = $"CASE WHEN BZd_Kierunek > 0 THEN 1 WHEN BZd_Kierunek < 0 THEN -1 ELSE 0 END";
            else
                typDokumentuKolumna = !String.IsNullOrEmpty(_typDokumentuKolumna) ? _idPrefix + "_" + _typDokumentuKolumna : "0";
                
            string sql =
                $@"SELECT 
                BnkZdarzenia.*, 
                ImportRowId = {importRowIdKolumna}, TypDokumentu = {typDokumentuKolumna}, 
                Korekta = 0, KorektaOrgImportRowID = '', KorektaPrzyczyna = '', KorektaOrgTypDokumentu = 0, 
                BRa_BRaID, 
                BRa_RachunekNr = CASE BRa_Typ WHEN {(int)TypRachunkuKB.Wirtualny} THEN BRa_RachunekNr ELSE '' END, 
                Pod_Nazwa1, Pod_Nazwa2, Pod_Nazwa3, Pod_NIP, Pod_NipKraj, Pod_KodPocztowy, Pod_Ulica, Pod_NrDomu, Pod_NrLokalu, Pod_Miasto, Pod_Wojewodztwo, Pod_Kraj 
                FROM cdn.BnkZdarzenia ";

            // No source table is joined for BOElem and DekretyElem, so their _idPrefix only
            // matters for the unused import ID path.
            if (_table != "BOElem" && _table != "DekretyElem")
                sql += $@"LEFT OUTER JOIN cdn.{_table} ON BZd_DokumentTyp = {_typDokumentu} AND {_idPrefix}_{_idPrefix}ID = BZd_DokumentID ";
            
            sql += $@"JOIN cdn.BnkRachunki ON BRa_BRaID = BZd_BRaID 
                JOIN CDN.PodmiotyView ON Pod_PodmiotTyp = BZd_PodmiotTyp AND Pod_PodId = BZd_PodmiotID 
                WHERE {optimaContext.Data.Where.Equals("BZd_BZdID", _zdarzenieKBID)}";

            var dataTable = optimaContext.Data.SqlUtils.GetSqlDataTable(sql, false);
            
            return (dataTable?.Rows.Count > 0 
                ? dataTable?.Rows[0] 
                : null);
        }
        /// <summary>
        /// Manual events have no source document, so ImportRowId is null and the type is 0. The
        /// left join to cdn.Urzedy adds Urz_TypUrzedu, which GetOtherPaymentType reads when the
        /// counterparty is an office. That join only matches when BZd_PodmiotTyp is 5.
        /// </summary>
        private DataRow GetOtherPaymentRow(int _zdarzenieKBID)
        {
            DataTable dataTable = optimaContext.Data.SqlUtils.GetSqlDataTable(
                $@"SELECT 
                BnkZdarzenia.*, 
                ImportRowId = null, TypDokumentu = 0, Korekta = 0, KorektaOrgImportRowID = 0, KorektaPrzyczyna = '', KorektaOrgTypDokumentu = 0, 
                BRa_BRaID, 
                BRa_RachunekNr = CASE BRa_Typ WHEN { (int)TypRachunkuKB.Wirtualny} THEN BRa_RachunekNr ELSE '' END, 
                Pod_Nazwa1, Pod_Nazwa2, Pod_Nazwa3, Pod_NIP, Pod_NipKraj, Pod_KodPocztowy, Pod_Ulica, Pod_NrDomu, Pod_NrLokalu, Pod_Miasto, Pod_Wojewodztwo, Pod_Kraj, 
                Urz_UrzID, Urz_TypUrzedu 
                FROM cdn.BnkZdarzenia 
                JOIN cdn.BnkRachunki ON BRa_BRaID = BZd_BRaID 
                JOIN CDN.PodmiotyView ON Pod_PodmiotTyp = BZd_PodmiotTyp AND Pod_PodId = BZd_PodmiotID 
                LEFT OUTER JOIN cdn.Urzedy ON BZd_PodmiotTyp = 5 AND Urz_UrzID = BZd_PodmiotID 
                WHERE {optimaContext.Data.Where.Equals("BZd_BZdID", _zdarzenieKBID)}", false);

            return (dataTable?.Rows.Count > 0
                ? dataTable?.Rows[0]
                : null);
        }

        /// <summary>
        /// Maps one joined event row to a payment. It relies on the shared aliases (ImportRowId,
        /// TypDokumentu, Korekta and the Korekta* columns) that every row query provides.
        /// </summary>
        private ApfinoService.Model.Payment ToPayment(DataRow _dataRow)
        {
            // Convert.ToString returns an empty string for DBNull, so a null import ID ends up as
            // "" rather than null.
            string importRowId = Convert.ToString(_dataRow["ImportRowId"]);

            ApfinoService.Model.Payment payment = new ApfinoService.Model.Payment();

            payment.PaymentId = Convert.ToString(_dataRow["BZd_ImportRowId"]);


            payment.PaymentType = GetPaymentType(_dataRow, false);


            int typDokumentu = Convert.ToInt32(_dataRow["BZd_DokumentTyp"]);

            // Manual events use the event's own import row ID as DocumentId. Every other event
            // uses the source document's ID, falling back below when that is empty.
            payment.DocumentId = (typDokumentu != (int)TypDokumentuKB.Manualne
                ? importRowId
                : payment.PaymentId);

            if (String.IsNullOrEmpty(payment.DocumentId)) // zabezpieczenie, żeby nie było null
                payment.DocumentId = payment.PaymentId;

            // Correction data is read only for trade documents, because only that query can set
            // Korekta to a non-zero value.
            if(Convert.ToInt32(_dataRow["Korekta"]) != 0)
            {
                payment.CorrectedDocumentId = Convert.ToString(_dataRow["KorektaOrgImportRowID"]);
                payment.correctionReason = Convert.ToString(_dataRow["KorektaPrzyczyna"]);
                payment.CorrectedDocumentType = GetPaymentType(_dataRow, true);
            }

            payment.DocumentNumber = Convert.ToString(_dataRow["BZd_Numer"]);
            // DocumentType always mirrors PaymentType, including an empty or null value.
            payment.DocumentType = payment.PaymentType;
            payment.IssueDate = Convert.ToDateTime(_dataRow["BZd_DataDok"]);
            payment.CreationDate = Convert.ToDateTime(_dataRow["BZd_TS_Zal"]);
            payment.DueDate = Convert.ToDateTime(_dataRow["BZd_Termin"]);

            int kierunek = Convert.ToInt32(_dataRow["BZd_Kierunek"]);


            string companyNip = CompanyNipProp;
            string companyName = CompanyFullName;
            Address companyAddress = CreateCompanyAddress();

            string counterpartyNip = GetPodmiotNipFromRow(_dataRow);
            string counterpartyFullName = GetPodmiotNameFromRow(_dataRow);
            Address counterpartyAddress = CreateAddressFromRow(_dataRow);

            // Direction decides which side the company is on. For outgoing events the recipient
            // account comes from the event. For incoming events it comes from BRa_RachunekNr,
            // which the queries set to '' unless the account is virtual. Any other direction value
            // leaves the sender and recipient fields unset.
            if (kierunek == (int)KierunekKB.Wyjscie) // Wychodzący czyli z naszego własnego rachunku
            {
                payment.SenderTaxId = companyNip;
                payment.SenderName = companyName;
                payment.SenderAddress = companyAddress;

                payment.RecipientTaxId = counterpartyNip;
                payment.RecipientName = counterpartyFullName;
                payment.RecipientAddress = counterpartyAddress;
                payment.RecipientAccountNumber = NormalizeBankAccount(Convert.ToString(_dataRow["BZd_RachunekNr"]));
            }
            else if (kierunek == (int)KierunekKB.Wejscie)
            {
                payment.SenderTaxId = counterpartyNip;
                payment.SenderName = counterpartyFullName;
                payment.SenderAddress = counterpartyAddress;

                payment.RecipientTaxId = companyNip;
                payment.RecipientName = companyName;
                payment.RecipientAddress = companyAddress;
                payment.RecipientAccountNumber = NormalizeBankAccount(Convert.ToString(_dataRow["BRa_RachunekNr"]));
            }

            payment.Payable = Convert.ToInt32(_dataRow["BZd_Rozliczono"]) != 0;


            decimal kwota = Convert.ToDecimal(_dataRow["BZd_Kwota"]);

            // The sign follows the direction. For example, kierunek -1 with BZd_Kwota 100 gives an
            // Amount of -100; kierunek 0 gives 0.
            payment.Amount = kierunek * Convert.ToDecimal(_dataRow["BZd_Kwota"]);

            // Tax, VAT, fee and social-insurance types never get split payment, whatever
            // BZd_SplitPay holds. VatAmount is filled only when SplitPayment ends up true.
            payment.SplitPayment = (payment.PaymentType != "INCOME_TAX" 
                && payment.PaymentType != "VAT"
                && payment.PaymentType != "TAX_OR_FEE"
                && payment.PaymentType != "SOCIAL_INSURANCE" 
                ? Convert.ToInt32(_dataRow["BZd_SplitPay"]) != 0 
                : false);

            if (payment.SplitPayment)
                payment.VatAmount = Convert.ToDecimal(_dataRow["BZd_SplitPayKwotaVAT"]);


            string currency = Convert.ToString(_dataRow["BZd_Waluta"]);

            // An empty event currency falls back to the system currency symbol, so Currency is
            // never left empty by this code.
            if(String.IsNullOrEmpty(currency))
                currency = optimaContext.OptimaAccess.SystemCurrencySymbol;

            payment.Currency = currency;


            int rozliczono = Convert.ToInt32(_dataRow["BZd_Rozliczono"]);
            decimal rozliczonaKwota = Convert.ToDecimal(_dataRow["BZd_KwotaRoz"]);

            // Signed the same way as Amount. Example: settled flag non-zero, kwota 100, settled
            // amount 40 and kierunek 1 give a Balance of 60. A settled flag of 0 always gives 0.
            payment.Balance = kierunek * (rozliczono == 0 ? 0 : kwota - rozliczonaKwota);


            decimal KursL = Convert.ToDecimal(_dataRow["BZd_KursL"]);
            decimal KursM = Convert.ToInt32(_dataRow["BZd_KursM"]);
            // The rate is divided by its multiplier. For example, KursL 425 with KursM 100 gives
            // 4.25. A KursM of 0 throws DivideByZeroException, which ends the whole transfer call
            // through its outer catch.
            payment.ExchangeRate = KursL / Convert.ToDecimal(KursM);


            // Keeps the non-empty transfer title lines among the four in their original order.
            // Title stays unset when all four are empty.
            List<string> titles = new List<string>();

            var t = Convert.ToString(_dataRow["BZd_ElixirO1"]);

            if (!string.IsNullOrEmpty(t))
                titles.Add(t);

            t = Convert.ToString(_dataRow["BZd_ElixirO2"]);

            if (!string.IsNullOrEmpty(t))
                titles.Add(t);

            t = Convert.ToString(_dataRow["BZd_ElixirO3"]);

            if (!string.IsNullOrEmpty(t))
                titles.Add(t);

            t = Convert.ToString(_dataRow["BZd_ElixirO4"]);

            if (!string.IsNullOrEmpty(t))
                titles.Add(t);

            if(titles.Count > 0)
                payment.Title = titles.ToArray();

            return payment;
        }

        /// <summary>
        /// Picks a mapper by the event's document type and feeds it TypDokumentu, or
        /// KorektaOrgTypDokumentu when labelling the corrected original. Unlisted types return
        /// null, while the mappers return "" for codes they do not know.
        /// </summary>
        private string GetPaymentType(DataRow _dataRow, bool _forCorrectedDocument)
        {
            int typDokumentu = (_forCorrectedDocument
                ? Convert.ToInt32(_dataRow["KorektaOrgTypDokumentu"])
                : Convert.ToInt32(_dataRow["TypDokumentu"]));

            int bZdDokumentId = Convert.ToInt32(_dataRow["BZd_DokumentID"]);

            switch (Convert.ToInt32(_dataRow["BZd_DokumentTyp"]))
            {
                case (int)TypDokumentuKB.Rozrachunek: return GetCashDocumentType(typDokumentu);
                case (int)TypDokumentuKB.VATvPlatnosci: return GetInvoiceDirectionType(typDokumentu); 
                case (int)TypDokumentuKB.EwidencjaVAT: return GetEvidenceDirectionType(typDokumentu); 
                case (int)TypDokumentuKB.Deklaracja: return GetDeclarationPaymentType(bZdDokumentId, typDokumentu); 
                case (int)TypDokumentuKB.DekretyBanku:
                case (int)TypDokumentuKB.DekretyKosztow:
                case (int)TypDokumentuKB.BankoweOperacjeWaluta:
                case (int)TypDokumentuKB.BankoweRozliczenieKursowe: return GetBalanceDirectionType(bZdDokumentId, typDokumentu);
                case (int)TypDokumentuKB.NotaObciazeniowaOdsetkowa: return GetNotePaymentType();
                case (int)TypDokumentuKB.Manualne: return GetOtherPaymentType(_dataRow);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps trade document type codes: 302, 305 and 345 give INCOME, 301 gives OUTCOME, and any
        /// other code gives an empty string.
        /// </summary>
        private string GetCashDocumentType(int _typDokumentu)
        {
            switch (_typDokumentu)
            {
                case 302:
                case 305:
                case 345:
                    return "INCOME";

                case 301:
                    return "OUTCOME";

                default: 
                    return "";
            }
        }

        /// <summary>
        /// Maps the VatNag type column: 1 gives OUTCOME, 2 gives INCOME, and anything else gives
        /// "".
        /// </summary>
        private string GetInvoiceDirectionType(int _typDokumentu)
        {
            if (_typDokumentu == 1)
                return "OUTCOME";

            if (_typDokumentu == 2)
                return "INCOME";

            return "";
        }

        /// <summary>
        /// Maps the EwidDodNag type column: 101 gives INCOME, 102 gives OUTCOME, and anything else
        /// gives "".
        /// </summary>
        private string GetEvidenceDirectionType(int _typDokumentu)
        {
            if (_typDokumentu == 101)
                return "INCOME";

            if (_typDokumentu == 102)
                return "OUTCOME";

            return "";
        }

        /// <summary>
        /// Groups declaration type codes into the four tax labels that ToPayment also uses to
        /// switch split payment off. Unknown codes give "", which leaves split payment governed by
        /// BZd_SplitPay.
        /// </summary>
        private string GetDeclarationPaymentType(int _zdarzenieKBID, int _typDokumentu)
        {
            switch (_typDokumentu)
            {
                case 2:
                case 3:
                case 4:
                case 6:
                case 8:
                case 12:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 40:
                case 41:
                case 42:
                    return "INCOME_TAX";

                case 1:
                case 43:
                case 404:
                case 406:
                    return "VAT";

                case 401:
                case 405:
                case 500:
                    return "TAX_OR_FEE";

                case 120:
                    return "SOCIAL_INSURANCE";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Receives the 1, -1 or 0 produced by the direction CASE in GetDocumentPaymentRow and
        /// compares it with the KierunekKB values. A 0 gives "".
        /// </summary>
        private string GetBalanceDirectionType(int _zdarzenieKBID, int _typDokumentu)
        {
            switch (_typDokumentu)
            {
                case (int)KierunekKB.Wyjscie: return "OUTCOME";
                case (int)KierunekKB.Wejscie: return "INCOME";
                default:
                    return "";
            }
        }

        private string GetNotePaymentType()
        {
            return "INCOME";
        }

        /// <summary>
        /// For offices, Urz_TypUrzedu 2 means SOCIAL_INSURANCE and any other value means
        /// TAX_OR_FEE. A null value there makes Convert.ToInt32 throw. For other counterparties,
        /// any direction other than Wejscie, including 0, gives OUTCOME.
        /// </summary>
        private string GetOtherPaymentType(DataRow _dataRow)
        {
            int podmiotTyp = Convert.ToInt32(_dataRow["BZd_PodmiotTyp"]);

            if (podmiotTyp == (int)PodmiotType.Urzad)
            {
                if (Convert.ToInt32(_dataRow["Urz_TypUrzedu"]) == 2)
                    return "SOCIAL_INSURANCE";

                return "TAX_OR_FEE";
            }

            if (Convert.ToInt32(_dataRow["BZd_Kierunek"]) != (int)KierunekKB.Wejscie)
                return "OUTCOME";

            return "INCOME";
        }

        /// <summary>
        /// Runs the transfer inside LogManager.StartOpenWait. An exception captured in the lambda
        /// is rethrown here, and in that case _noAuth is not updated.
        /// </summary>
        public bool TransferCounterparty(CDNHeal.Kontrahent _kontrahent, out bool _noAuth)
        {
            _noAuth = false;
            bool success = false;
            bool noAuth = false;
            Exception ex = null;

            optimaContext.LogManager.StartOpenWait(Resources.ApfinoResource.TrwaPrzekazywanieKontrahenta, () =>
            {
                try
                {
                    success = TransferCounterpartyPriv(_kontrahent, out noAuth);
                }
                catch (Exception exc)
                {
                    ex = exc;
                }
            });

            if (ex != null)
                throw ex;

            _noAuth = noAuth;
            return success;
        }

        /// <summary>
        /// Returns true only after a successful send. It returns false without contacting the
        /// service when the counterparty already has ApfinoStatSync 1, and it also returns false on
        /// access denial (with _noAuth set) or on any other error.
        /// </summary>
        private bool TransferCounterpartyPriv(CDNHeal.Kontrahent _kontrahent, out bool _noAuth)
        {
            _noAuth = false;

            if (_kontrahent.ApfinoStatSync == 1)
                return false;

            var wrapper = new ApfinoServiceWrapperCounterparties(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);

            try
            {
                var counterparties = new ApfinoService.Model.Counterparty[] {
                    Kontrahent2Counterparty(_kontrahent)
                };

                bool success = false;
                bool noAuth;
                try
                {
                    wrapper.TransferCounterparties(counterparties, out noAuth);
                    success = true;
                }
                catch (AuthClientAccessDeniedException)
                {
                    _noAuth = true;
                }
                catch (Exception ex)
                {
                    HandleApfinoException(ex, optimaContext, false);
                }

                if (success)
                {
                    // The status is set on the passed object only, so the early return above
                    // blocks a second send of the same object.
                    _kontrahent.ApfinoStatSync = 1;
                    // The local noAuth from the wrapper is overwritten here and only serves as the
                    // return value, so the method returns true on success and false otherwise.
                    noAuth = true;
                    return noAuth;
                }
                else
                {
                    noAuth = false;
                    return noAuth;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Wystąpił błąd przy przekazywaniu kontrahenta " + _kontrahent.Akronim +" do platformy usług finansowych Dalnerix Apfino.", ex);
                return false;
            }
            finally
            {
                flurlClient = wrapper?.flurlClientObject;
                accessToken = wrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Interactive variant: it calls TransferCounterparties2 with false inside the wait wrapper
        /// and rethrows any exception that call reported through its out parameter.
        /// </summary>
        public int TransferCounterparties(int[] _kontrahenciIDs, out bool _noAuth)
        {
            int count = 0;

            _noAuth = false;
            bool noAuth = false;
            Exception ex = null;

            optimaContext.LogManager.StartOpenWait(Resources.ApfinoResource.TrwaPrzekazywanieKontrahentow, () =>
            {
                List<string> wyslaniKontrahenciAkronimy;
                count = TransferCounterparties2(_kontrahenciIDs, false, out wyslaniKontrahenciAkronimy, out noAuth, out ex);
            });

            if (ex != null)
                throw ex;

            _noAuth = noAuth;
            return count;
        }

        /// <summary>
        /// SOA variant: it passes true and never throws. Errors come back through _ex with a count
        /// of 0, and the access-denied flag is discarded.
        /// </summary>
        public int TransferCounterpartiesForSOA(int[] _kontrahenciIDs, out List<string> _wyslaniKontrahenciAkronimy, out Exception _ex)
        {
            int countTransfered = 0;
            _ex = null;
            _wyslaniKontrahenciAkronimy = null;

            try
            {
                bool dummyNoAuth;
                countTransfered = TransferCounterparties2(_kontrahenciIDs, true, out _wyslaniKontrahenciAkronimy, out dummyNoAuth, out _ex);

                return countTransfered;
            }
            catch (Exception exc)
            {
                _ex = exc;
                logger.Error("Synchronizacja SOA. Błąd wysłania kontrahentów do Dalnerix Apfino.", exc);
            }

            return 0;
        }
    }
}
