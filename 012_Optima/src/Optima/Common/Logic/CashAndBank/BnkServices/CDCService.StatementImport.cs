/*
 * Turns responses from the CDC bank web service into StatementDataForRecordset rows, along two
 * paths. In the statement path, ReadStatementHeader reads the period and the opening and closing
 * balances of an AccountStatement2, GetEntries returns its entries, and MapEntryToRecord maps each
 * one, using ImportPrzelewu_UzupelnijDaneZParametruSEPA for SEPA party data. In the history path,
 * ImportHistOperacjiZamiastWyciaguBankowego calls RequestAccountReport and GetReportEntries,
 * reorders the entries with SortEntriesByDate, maps them with MapReportEntry, filters them by the
 * impDataOd..impDataDo range and passes them to a duplicate-checking helper that fills the ADODB
 * recordset. Both paths share instance state: bankAccount, cdcVariant, the import dates, log and
 * cdcErrors. ImportHistOperacjiZamiastWyciaguBankowego sets log and cdcErrors before doing any
 * other work.
 */
using ADODB;
using CDNBase;
using CDNHeal;
using CDNLib;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Optima.Common.Enums;
using CDC = CDCService.CDC;
using CDCError = CDCService.CDCError;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Obsługa webservices CDC
    /// </summary>
    public partial class CDCService
    {
        // ========================================================
        // Metody
        // ========================================================

        /// <summary>
        /// Pobieranie danych informacyjnych wyciagu.
        /// </summary>
        DaneNaglowkaWyciagu ReadStatementHeader(CDC.AccountStatement2 wyciag)
        {
            // Each balance entry of the statement is scanned once. The entry typed OPBD becomes
            // the opening balance SaldoBO and the entry typed CLBD becomes the closing balance
            // SaldoBZ, each signed by its credit/debit indicator. The two flags record whether
            // each balance was found, so that a warning can be logged when one is missing.
            DaneNaglowkaWyciagu ret = new DaneNaglowkaWyciagu();
            ret.SaldoBO = Convert.ToDecimal(-999999999.99);
            bool ret1Zaladowano = false;
            ret.SaldoBZ = Convert.ToDecimal(-999999999.99);
            bool ret2Zaladowano = false;
            try
            {
                // Only the date part of the period is kept. If FrToDt is missing, the exception
                // passes through TranslateException and is rethrown, so the caller gets an
                // exception instead of a partly filled header.
                ret.Od = wyciag.FrToDt.FrDtTm.Date;
                ret.Do = wyciag.FrToDt.ToDtTm.Date;
                // Once the period has been read, both balances are set to 0. A statement with no
                // OPBD or no CLBD entry therefore returns 0 for that balance, and a warning is
                // logged.
                ret.SaldoBO = 0;
                ret.SaldoBZ = 0;

                if (wyciag.Bal != null)
                {
                    for (int i = 0; i < wyciag.Bal.Length; i++)
                    {
                        // Balance entries whose type, code choice or item is null are skipped
                        // without any message.
                        if (wyciag.Bal[i].Tp != null && wyciag.Bal[i].Tp.CdOrPrtry != null && wyciag.Bal[i].Tp.CdOrPrtry.Item != null)
                        {
                            // The balance type can arrive either as the generated enum value or as
                            // a plain string, so both forms are compared. If several entries carry
                            // the same code, the last one overwrites the earlier ones.
                            if ((wyciag.Bal[i].Tp.CdOrPrtry.Item is CDC.BalanceType12Code1 && (CDC.BalanceType12Code1)wyciag.Bal[i].Tp.CdOrPrtry.Item == CDC.BalanceType12Code1.OPBD) ||
                                (wyciag.Bal[i].Tp.CdOrPrtry.Item is String && Convert.ToString(wyciag.Bal[i].Tp.CdOrPrtry.Item) == "OPBD"))
                            {
                                // Example: Amt 1200.50 with DBIT gives SaldoBO = -1200.50, and
                                // with CRDT it stays 1200.50.
                                ret.SaldoBO = ApplySign(wyciag.Bal[i].Amt.Value, wyciag.Bal[i].CdtDbtInd);
                                ret1Zaladowano = true;
                            }
                            else if ((wyciag.Bal[i].Tp.CdOrPrtry.Item is CDC.BalanceType12Code1 && (CDC.BalanceType12Code1)wyciag.Bal[i].Tp.CdOrPrtry.Item == CDC.BalanceType12Code1.CLBD) ||
                                (wyciag.Bal[i].Tp.CdOrPrtry.Item is String && Convert.ToString(wyciag.Bal[i].Tp.CdOrPrtry.Item) == "CLBD"))
                            {
                                ret.SaldoBZ = ApplySign(wyciag.Bal[i].Amt.Value, wyciag.Bal[i].CdtDbtInd);
                                ret2Zaladowano = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }

            // The warnings are logged only after parsing succeeds. On an exception the method has
            // already thrown before reaching this point.
            if (!ret1Zaladowano)
                log?.Append(EventType.Warning, CashAndBankResources.cdcWOdpowiedziBrakInfoOSaldziePoczatkowymRaportu);

            if (!ret2Zaladowano)
                log?.Append(EventType.Warning, CashAndBankResources.cdcWOdpowiedziBrakInfoOSaldzieKoncowymRaportu);
            return ret;
        }

        /// <summary>
        /// Wyliczanie kwoty ze znakiem w zależności od znacznika ±
        /// </summary>
        decimal ApplySign(decimal amount, CDC.CreditDebitCode2 znacznik)
        {
            // The sign follows the indicator. DBIT forces a negative value. CRDT, or any other
            // indicator, leaves the amount exactly as received, including a negative one.
            decimal ret = amount;

            int k = 0;
            if (znacznik == CDC.CreditDebitCode2.CRDT)
            {
                k = 1;
            }
            else if (znacznik == CDC.CreditDebitCode2.DBIT)
            {
                k = -1;
            }
            // Example: 150.00 or -150.00 with DBIT both give -150.00, while -20.00 with CRDT stays
            // -20.00.
            if (k == -1) ret = -Math.Abs(ret);
            return ret;
        }

        /// <summary>
        /// Metoda pobierająca z zapytania lokalną tabelę przelewów
        /// </summary>
        CDC.ReportEntry21[] GetEntries(CDC.AccountStatement2 wyciag)
        {
            CDC.ReportEntry21[] ret;
            try
            {
                // Ntry can be null when the statement has no entries, and it is returned
                // unchanged; callers must handle null.
                ret = wyciag.Ntry;
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Wczytywanie danych z przelewu do struktury pomocniczej.
        /// </summary>
        StatementDataForRecordset MapEntryToRecord(CDC.ReportEntry21 operacja)
        {
            // Maps one statement entry to a recordset row. The amount goes to przychod or rozchod
            // depending on the indicator. The counterparty name and account come from the debtor
            // for credits and from the creditor for debits. The description is joined from the
            // unstructured remittance lines, and the bank and end-to-end references are copied.
            // Any exception is passed through TranslateException.
            StatementDataForRecordset ret = new StatementDataForRecordset();
            try
            {
                string podmiotNazwa1 = string.Empty;
                string podmiotNazwa2 = string.Empty;
                string podmiotNazwa3 = string.Empty;
                string dataDoksStr = string.Empty;
                string rachunekNr = string.Empty;
                string waluta = string.Empty;
                decimal przychod = 0;
                decimal rozchod = 0;
                string opis = string.Empty;
                // This DateTime.Today default is overwritten by the booking date a few lines
                // below.
                DateTime dataDok = DateTime.Today;

                BZpCDCSEPAInfoStruct cdcSEPAInfoForThisPayment = new BZpCDCSEPAInfoStruct();
                BZpCDCSEPAInfoStruct cdcSEPAInfoOriginTransactionSource = new BZpCDCSEPAInfoStruct();
                BZpCDCSEPAInfoStruct cdcSEPAInfoFinalBeneficiary = new BZpCDCSEPAInfoStruct();
                string identPrzelewuBank = string.Empty;
                string identPrzelewu = string.Empty;

                decimal kwota = operacja.Amt.Value;

                int k = 0;

                // k is +1 for CRDT, -1 for DBIT and 0 otherwise. With 0, both przychod and rozchod
                // stay 0.
                if (operacja.CdtDbtInd == CDC.CreditDebitCode2.CRDT)
                {
                    k = 1;
                }
                else if (operacja.CdtDbtInd == CDC.CreditDebitCode2.DBIT)
                {
                    k = -1;
                }
                if (k == 1)
                {
                    // The absolute value is stored, so the direction comes only from which field
                    // is filled. Example: -250 with CRDT gives przychod 250 and rozchod 0.
                    przychod = kwota >= 0 ? kwota : -kwota;
                }
                else if (k == -1)
                {
                    rozchod = kwota >= 0 ? kwota : -kwota;
                }
                waluta = operacja.Amt.Ccy;

                // The booking date is read without a null check; a missing BookgDt throws and is
                // translated by the catch below.
                dataDok = operacja.BookgDt.Item;
                // Example: 5 March 2023 becomes "2023-03-05". Month and day are padded to two
                // digits; the year is not padded.
                dataDoksStr = dataDok.Year.ToString() + "-" + dataDok.Month.ToString("00") + "-" + dataDok.Day.ToString("00");

                // Only the first entry detail and its first transaction are read. Without them,
                // the name, account, SEPA data, description and references all stay empty.
                if (operacja.NtryDtls != null && operacja.NtryDtls.Length > 0 && operacja.NtryDtls[0].TxDtls != null && operacja.NtryDtls[0].TxDtls.Length > 0)
                {
                    if (operacja.NtryDtls[0].TxDtls[0].RltdPties != null)
                    {
                        // For an incoming payment the counterparty is the debtor; for an outgoing
                        // one (k == -1) it is the creditor.
                        if (k == 1)
                        {
                            if (operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr != null)
                            {
                                // Fills podmiotNazwa1..3 from the debtor's name through the shared
                                // helper.
                                BnkServicesCommonTools.ImpPrzel_PodstawPodmiot(operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr.Nm, out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
                            }
                            // A GenericAccountIdentification11 item yields its Id. Any other
                            // non-null account item is converted to a string directly, for example
                            // an IBAN given as text.
                            if (operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct != null && operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct.Id.Item is CDC.GenericAccountIdentification11)
                                rachunekNr = Convert.ToString(((CDC.GenericAccountIdentification11)operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct.Id.Item).Id);
                            else if (operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct != null)
                                rachunekNr = Convert.ToString((operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct.Id.Item));

                            // In the CI variant a leading slash is removed from the account
                            // number: "/PL61..." becomes "PL61...", and "/" alone becomes empty.
                            // This step runs only in the credit branch.
                            if (cdcVariant == CDCWariant.CI && !String.IsNullOrEmpty(rachunekNr) && rachunekNr.Substring(0, 1) == "/")
                            {
                                if (rachunekNr.Length > 1)
                                    rachunekNr = rachunekNr.Substring(1);
                                else
                                    rachunekNr = "";
                            }

                            // SEPA party data is collected only when SEPA transfers are not
                            // switched off for the account and the variant is CDC.
                            if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                                && cdcVariant == CDCWariant.CDC)
                                ImportPrzelewu_UzupelnijDaneZParametruSEPA(operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr, ref cdcSEPAInfoForThisPayment);
                        }
                        else if (k == -1)
                        {
                            // For an outgoing payment the creditor's name and account describe the
                            // counterparty.
                            if (operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr != null)
                            {
                                BnkServicesCommonTools.ImpPrzel_PodstawPodmiot(
                                    operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr.Nm,
                                    out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
                            }
                            if (operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct != null && operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct.Id.Item is CDC.GenericAccountIdentification11)
                                rachunekNr = Convert.ToString(((CDC.GenericAccountIdentification11)operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct.Id.Item).Id);
                            else if (operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct != null)
                                rachunekNr = Convert.ToString(operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct.Id.Item);
                            if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                                && cdcVariant == CDCWariant.CDC)
                                ImportPrzelewu_UzupelnijDaneZParametruSEPA(operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr, ref cdcSEPAInfoForThisPayment);
                        }

                        // The ultimate debtor and ultimate creditor fill separate structures
                        // (PierwZlec and FinalOdb), independent of the payment direction.
                        if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                            && cdcVariant == CDCWariant.CDC)
                        {
                            ImportPrzelewu_UzupelnijDaneZParametruSEPA(operacja.NtryDtls[0].TxDtls[0].RltdPties.UltmtDbtr, ref cdcSEPAInfoOriginTransactionSource);
                            ImportPrzelewu_UzupelnijDaneZParametruSEPA(operacja.NtryDtls[0].TxDtls[0].RltdPties.UltmtCdtr, ref cdcSEPAInfoFinalBeneficiary);
                        }
                    }

                    if (operacja.NtryDtls[0].TxDtls[0].RmtInf != null && operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd != null)
                    {
                        // Example: lines ["Faktura 1/2", "zapłata"] give "Faktura 1/2 zapłata".
                        for (int c = 0; c < operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd.Length; c++)
                        {
                            string s = operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd[c];
                            if (c == 0)
                                opis = s;
                            else
                                opis = opis + " " + s;
                        }
                    }
                    // InstrId is stored as CDCIdentPrzelewuBank and EndToEndId as ExpImpID; each
                    // stays empty when missing or empty.
                    if (operacja.NtryDtls[0].TxDtls[0].Refs != null && !string.IsNullOrEmpty(operacja.NtryDtls[0].TxDtls[0].Refs.InstrId))
                    {
                        identPrzelewuBank = operacja.NtryDtls[0].TxDtls[0].Refs.InstrId; // numer w systemie bankowym
                    }
                    if (operacja.NtryDtls[0].TxDtls[0].Refs != null && !string.IsNullOrEmpty(operacja.NtryDtls[0].TxDtls[0].Refs.EndToEndId))
                    {
                        identPrzelewu = operacja.NtryDtls[0].TxDtls[0].Refs.EndToEndId; // identyfikator przelewu biznesowego
                    }
                }
                // Pipe characters are replaced by spaces and trailing spaces are removed. Example:
                // "abc|def| " becomes "abc def".
                opis = opis.Replace("|", " ").TrimEnd();

                ret.podmiotNazwa1 = podmiotNazwa1;
                ret.podmiotNazwa2 = podmiotNazwa2;
                ret.podmiotNazwa3 = podmiotNazwa3;
                ret.dataDok = dataDok;
                ret.dataDokStr = dataDoksStr;
                ret.rachunekNr = rachunekNr;
                ret.waluta = waluta;
                ret.przychod = przychod;
                ret.rozchod = rozchod;
                ret.opis = opis;
                // The row is flagged as coming from CDC, and CDCOpis repeats the cleaned
                // description. Split payment is never set by this mapping.
                ret.CDC = true;
                ret.CDCIdentPrzelewuBank = identPrzelewuBank;
                ret.CDCOpis = opis;
                ret.CDCSEPAInfoZlec = cdcSEPAInfoForThisPayment;
                ret.CDCSEPAInfoPierwZlec = cdcSEPAInfoOriginTransactionSource;
                ret.CDCSEPAInfoFinalOdb = cdcSEPAInfoFinalBeneficiary;
                ret.ExpImpID = identPrzelewu;
                ret.splitPay = false;
                ret.splitPayZapisVAT = false;
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }

            return ret;
        }

        void ImportPrzelewu_UzupelnijDaneZParametruSEPA(CDC.PartyIdentification321 partyIdentSource, ref BZpCDCSEPAInfoStruct cdcSEPAInfo)
        {
            // osobaTyp 0 means no identification was found, 1 an organisation and 2 a person. Only
            // a non-zero value marks the structure as filled.
            int osobaTyp = 0;

            // With no party, the structure passed by ref is left exactly as it was.
            if (partyIdentSource == null)
                return;

            CDC.Party6Choice1 id = partyIdentSource.Id;
            if (id != null && id.Item != null)
            {
                // Any non-null identification item starts as a person (2). An item of a type not
                // handled below is therefore still flagged as a person, with no details copied.
                osobaTyp = 2;
                if (id.Item is CDC.PersonIdentification53)
                {
                    CDC.PersonIdentification53 osoba = id.Item as CDC.PersonIdentification53;
                    // Date and place of birth fill DataUr, Kraj, Wojew and Miasto.
                    if (osoba.DtAndPlcOfBirth != null)
                    {
                        cdcSEPAInfo.DataUr = osoba.DtAndPlcOfBirth.BirthDt;
                        cdcSEPAInfo.Kraj = osoba.DtAndPlcOfBirth.CtryOfBirth;
                        cdcSEPAInfo.Wojew = osoba.DtAndPlcOfBirth.PrvcOfBirth;
                        cdcSEPAInfo.Miasto = osoba.DtAndPlcOfBirth.CityOfBirth;
                    }
                    // Only the first "other" identification is copied. IdentTyp and IdentWyst are
                    // set only when a scheme name is present.
                    if (osoba.Othr != null && osoba.Othr[0] != null)
                    {
                        cdcSEPAInfo.Ident = osoba.Othr[0].Id;
                        if (osoba.Othr[0].SchmeNm != null)
                        {
                            cdcSEPAInfo.IdentTyp = osoba.Othr[0].SchmeNm.Item;
                            cdcSEPAInfo.IdentWyst = osoba.Othr[0].Issr;
                        }
                    }
                }
                else if (id.Item is CDC.PersonIdentification51)
                {
                    CDC.PersonIdentification51 osoba = id.Item as CDC.PersonIdentification51;
                    if (osoba.DtAndPlcOfBirth != null)
                    {
                        cdcSEPAInfo.DataUr = osoba.DtAndPlcOfBirth.BirthDt;
                        cdcSEPAInfo.Kraj = osoba.DtAndPlcOfBirth.CtryOfBirth;
                        cdcSEPAInfo.Wojew = osoba.DtAndPlcOfBirth.PrvcOfBirth;
                        cdcSEPAInfo.Miasto = osoba.DtAndPlcOfBirth.CityOfBirth;
                    }
                    if (osoba.Othr != null && osoba.Othr[0] != null)
                    {
                        cdcSEPAInfo.Ident = osoba.Othr[0].Id;
                        if (osoba.Othr[0].SchmeNm != null)
                        {
                            cdcSEPAInfo.IdentTyp = osoba.Othr[0].SchmeNm.Item;
                            cdcSEPAInfo.IdentWyst = osoba.Othr[0].Issr;
                        }
                    }
                }
                else if (id.Item is CDC.PersonIdentification5)
                {
                    osobaTyp = 2;

                    CDC.PersonIdentification5 osoba = id.Item as CDC.PersonIdentification5;
                    if (osoba.DtAndPlcOfBirth != null)
                    {
                        cdcSEPAInfo.DataUr = osoba.DtAndPlcOfBirth.BirthDt;
                        cdcSEPAInfo.Kraj = osoba.DtAndPlcOfBirth.CtryOfBirth;
                        cdcSEPAInfo.Wojew = osoba.DtAndPlcOfBirth.PrvcOfBirth;
                        cdcSEPAInfo.Miasto = osoba.DtAndPlcOfBirth.CityOfBirth;
                    }
                    if (osoba.Othr != null && osoba.Othr[0] != null)
                    {
                        cdcSEPAInfo.Ident = osoba.Othr[0].Id;
                        if (osoba.Othr[0].SchmeNm != null)
                        {
                            cdcSEPAInfo.IdentTyp = osoba.Othr[0].SchmeNm.Item;
                            cdcSEPAInfo.IdentWyst = osoba.Othr[0].Issr;
                        }
                    }
                }
                else if (id.Item is CDC.OrganisationIdentification41)
                {
                    // The organisation identification types set osobaTyp to 1 and copy the BIC/BEI
                    // and the first "other" identification.
                    osobaTyp = 1;

                    CDC.OrganisationIdentification41 organizacja = id.Item as CDC.OrganisationIdentification41;
                    // An empty BIC/BEI leaves any earlier BICBEI value in the structure untouched.
                    if (!string.IsNullOrEmpty(organizacja.BICOrBEI))
                    {
                        cdcSEPAInfo.BICBEI = organizacja.BICOrBEI;
                    }
                    if (organizacja.Othr != null && organizacja.Othr[0] != null)
                    {
                        cdcSEPAInfo.Ident = organizacja.Othr[0].Id;
                        if (organizacja.Othr[0].SchmeNm != null)
                        {
                            cdcSEPAInfo.IdentTyp = organizacja.Othr[0].SchmeNm.Item;
                            cdcSEPAInfo.IdentWyst = organizacja.Othr[0].Issr;
                        }
                    }
                }
                else if (id.Item is CDC.OrganisationIdentification4)
                {
                    osobaTyp = 1;

                    CDC.OrganisationIdentification4 organizacja = id.Item as CDC.OrganisationIdentification4;
                    if (!string.IsNullOrEmpty(organizacja.BICOrBEI))
                    {
                        cdcSEPAInfo.BICBEI = organizacja.BICOrBEI;
                    }
                    if (organizacja.Othr != null && organizacja.Othr[0] != null)
                    {
                        cdcSEPAInfo.Ident = organizacja.Othr[0].Id;
                        if (organizacja.Othr[0].SchmeNm != null)
                        {
                            cdcSEPAInfo.IdentTyp = organizacja.Othr[0].SchmeNm.Item;
                            cdcSEPAInfo.IdentWyst = organizacja.Othr[0].Issr;
                        }
                    }
                }
            }
            // Because the structure is passed by ref, setting jest and OsobaTyp here is visible to
            // the caller's local variable, which is then copied into the row.
            if (osobaTyp != 0)
            {
                cdcSEPAInfo.jest = true;
                cdcSEPAInfo.OsobaTyp = osobaTyp;
            }
        }

        private ADODB.Recordset ImportHistOperacjiZamiastWyciaguBankowego(IAdoSession adoSession, ILog logArg)
        {
            // Per-run state is reset before anything can log: the action type, the logger and a
            // fresh error list for LogCDCError.
            cdcTypAkcji = CDCTypAkcji.Import;
            log = logArg;
            cdcErrors = new List<CDCError>();

            Recordset rs = null;
            impPobranoWyciag = false;

            try
            {
                // Opens a log level for the download step. Each path below closes it exactly once
                // before the response is used.
                log?.OpenLevel(CashAndBankResources.cdcPobieranieHOZSystemuBankowego);

                // When no session is passed in, a session with the bank objects is opened here.
                if (adoSession == null)
                {
                    OpenSessionWithBankObjects();
                }

                // If the bank report is not valid for import, the method returns null without
                // contacting the service.
                if (!BnkServicesCommonTools.CheckReportForImport(bankReport, false, log))
                {
                    log?.CloseLevel();
                    return null;
                }

                CDC.GetAccountReportResponseType account = null;
                // The log level is closed on both success and failure. "throw;" rethrows the same
                // exception to the outer catch, which records it with LogCDCError.
                try
                {
                    account = RequestAccountReport();
                    log?.CloseLevel();
                }
                catch
                {
                    log?.CloseLevel();
                    throw;
                }
                // A null response ends the import with a null recordset.
                if (account == null)
                    return null;

                //Pobranie z odpowiedzi listy operacji
                CDC.ReportEntry2[] operacje = GetReportEntries(account);
#pragma warning disable IDE0200
                // The entry array is passed as object[] through array covariance. The sorted copy
                // groups entries by day, and entries without a booking date go last.
                object[] sortedOperacje = SortEntriesByDate((object[])operacje);
#pragma warning restore IDE0200

                //Przygotowanie listy przelewów do zapisania w cache
                if (operacje != null && operacje.Length > 0)
                {
                    log?.OpenLevel(CashAndBankResources.cdcWczytywaniePrzelewowZSystemuBankowego);

                    List<StatementDataForRecordset> tablicaPrzelewowDoZapisu = new List<StatementDataForRecordset>();

                    // Each entry is mapped independently, so one bad entry does not stop the
                    // others.
                    for (int i1 = 0; i1 < sortedOperacje.Length; i1++)
                    {
                        StatementDataForRecordset danePrzelewu;
                        try
                        {
                            // A mapping failure, for example a pending entry with no BookgDt, is
                            // logged with the entry index and the entry is skipped.
                            danePrzelewu = MapReportEntry(sortedOperacje[i1] as CDC.ReportEntry2);
                        }
                        catch (Exception ex)
                        {
                            LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewHashNrNieZostalWczytany, i1));
                            continue;
                        }

                        // Entries booked before impDataOd are dropped. Example: with impDataOd
                        // 2024-01-10, an entry booked 2024-01-09 is skipped.
                        if (danePrzelewu.dataDok.Date < impDataOd)
                            continue;
                        // The upper limit applies only when impDataDo has a year of 1900 or later.
                        // A default date such as DateTime.MinValue (year 1) means no upper limit.
                        if (danePrzelewu.dataDok.Date > impDataDo && impDataDo.Year >= 1900)
                            continue;
                        tablicaPrzelewowDoZapisu.Add(danePrzelewu);
                        log?.Append(EventType.Info, BnkServicesCommonTools.ImpPrzel_OpisPrzelewu(danePrzelewu));
                    }

                    log?.CloseLevel();

                    // The kept rows go to the shared helper, which checks for duplicates against
                    // the account and report IDs and fills rs through ref.
                    BnkServicesCommonTools.DodajZeSprawdzeniemDuplikatow(tablicaPrzelewowDoZapisu,
                         impRachunekID, impRaportKBID, cdcVariant, Context, log, ref rs);

                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged, and rs is returned as it stands: null, or whatever
                // the helper had already filled.
                LogCDCError(ex, CashAndBankResources.cdcHONieZostalaWczytana);
            }

            return rs;
        }

        CDC.GetAccountReportResponseType RequestAccountReport()
        {
            // Builds a GetAccountReport request for the configured account and the import period,
            // then obtains the response either from a local XML file or from the service.
            CDC.GetAccountReportResponseType acc = null;
            try
            {
                string RachunekNr = bankAccount.RachunekNr;

                CDC.GetAccountReportRequestType request = new CDC.GetAccountReportRequestType();
                CDC.Document3 documentGAR = new CDC.Document3();
                documentGAR.GetAcctRpt = new CDC.GetAccountReport();
                documentGAR.GetAcctRpt.MsgId = new CDC.MessageIdentyfication();
                // Each request gets a new message id from NewMessageId.
                documentGAR.GetAcctRpt.MsgId.Id = NewMessageId();
                documentGAR.GetAcctRpt.AcctRptQryDef = new CDC.AccountReportQueryDefinition();
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit = new CDC.AccountReportCriteria();
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit = new CDC.NewCriteria();
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit = new CDC.SearchCriteria();
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit.AcctId = new CDC.AccountIdentification();
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit.AcctId.EQ = new CDC.AccountIdentification3Choice();
                // The account number is converted by BnkRachunekNr with
                // RachunekNrKodKrajuAkcja.DopiszKK and the country of the bank's address.
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit.AcctId.EQ.Item = BnkServicesCommonTools.BnkRachunekNr(RachunekNr,
                    BnkServicesCommonTools.RachunekNrKodKrajuAkcja.DopiszKK, ((CDNHeal.IAdres)bankAccount.Bank.Adres).Kraj, Context);

                // Marks the account item as an IBAN identifier for the generated choice type.
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit.AcctId.EQ.ItemElementName = CDC.ItemChoiceType8.IBAN2007Identifier;
                CDC.AccountReportValueSearch periodDetails = new CDC.AccountReportValueSearch();
                periodDetails.DtSch = new CDC.DatePeriodDetails2();
                // The requested period is the same impDataOd and impDataDo that filter the entries
                // in ImportHistOperacjiZamiastWyciaguBankowego.
                periodDetails.DtSch.FrDt = this.impDataOd;
                periodDetails.DtSch.ToDt = this.impDataDo;
                documentGAR.GetAcctRpt.AcctRptQryDef.AcctRptCrit.NewCrit.SchCrit.Item = periodDetails;
                request.Document = documentGAR;
                // When this file exists in ExchangeAndLogFilesFolder, the response is deserialized
                // from it and no web service call is made.
                string fileName = Path.Combine(ExchangeAndLogFilesFolder, "_CDC_GetAccountReportTestResponse.xml");
                if (File.Exists(fileName))
                {
                    acc = new CDC.GetAccountReportResponseType();
                    object obj;
                    DeSerializeXML(fileName, out obj, typeof(CDC.GetAccountReportResponse));
                    acc = (obj as CDC.GetAccountReportResponse).GetAccountReportResponse1;
                }
                else
                {
                    // The request built above is used only on this branch.
                    acc = GetAccountReport(request);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return acc;
        }

        /// <summary>
        /// Metoda pobierająca z zapytania lokalną tabelę przelewów
        /// </summary>
        CDC.ReportEntry2[] GetReportEntries(CDC.GetAccountReportResponseType zestawienieOperacji)
        {
            // Only the first report in the response is read. A response with no document, no
            // report list or no reports throws, and the exception goes through TranslateException.
            CDC.ReportEntry2[] ret;
            try
            {
                ret = zestawienieOperacji.Document.BkToCstmrAcctRpt.Rpt[0].Ntry;
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }

            return ret;
        }

        StatementDataForRecordset MapReportEntry(CDC.ReportEntry2 operacja)
        {
            // Maps one account-report entry the same way MapEntryToRecord maps a statement entry,
            // with these differences: an entry without a booking date is rejected, the first entry
            // detail and first transaction are indexed directly, account numbers come from
            // GetAccountNumber, and party data comes from FillPartyData.
            StatementDataForRecordset ret = new StatementDataForRecordset();
            try
            {
                string podmiotNazwa1 = string.Empty;
                string podmiotNazwa2 = string.Empty;
                string podmiotNazwa3 = string.Empty;
                string dataDok = string.Empty;
                string rachunekNr = string.Empty;
                string waluta = string.Empty;
                decimal przychod = 0;
                decimal rozchod = 0;
                string opis = string.Empty;

                BZpCDCSEPAInfoStruct cdcSEPAInfoForThisPayment = new BZpCDCSEPAInfoStruct();
                BZpCDCSEPAInfoStruct cdcSEPAInfoOriginTransactionSource = new BZpCDCSEPAInfoStruct();
                BZpCDCSEPAInfoStruct cdcSEPAInfoFinalBeneficiary = new BZpCDCSEPAInfoStruct();
                string identPrzelewuBank = string.Empty;
                string identPrzelewu = string.Empty;

                decimal kwota = operacja.Amt.Value;

                int k = 0;

                if (operacja.CdtDbtInd == CDC.CreditDebitCode1.CRDT)
                {
                    k = 1;
                }
                else if (operacja.CdtDbtInd == CDC.CreditDebitCode1.DBIT)
                {
                    k = -1;
                }
                if (k == 1)
                {
                    // Example: 99.90 or -99.90 with DBIT both give rozchod 99.90.
                    przychod = kwota >= 0 ? kwota : -kwota;
                }
                else if (k == -1)
                {
                    rozchod = kwota >= 0 ? kwota : -kwota;
                }
                waluta = operacja.Amt.Ccy;

                // Rejecting the entry here makes ImportHistOperacjiZamiastWyciaguBankowego log it
                // and skip it.
                if (operacja.BookgDt == null)
                {
                    // nie traktuje transakcji oczekujących (PDNG) = tylko rzeczywiste.
                    throw new Exception(CashAndBankResources.cdcPrzelewOdrzuconyZnacznikBookgDt);
                }

                CDC.DateAndDateTimeChoice dataKsieg = operacja.BookgDt;
                // Example: booking date 7 November 2024 gives "2024-11-07". The DateTime itself is
                // stored as dataDok further down.
                dataDok = dataKsieg.Item.Year.ToString() + "-" + dataKsieg.Item.Month.ToString("00") + "-" + dataKsieg.Item.Day.ToString("00");

                // A missing NtryDtls or TxDtls raises an exception here. It goes through
                // TranslateException, and the caller then logs the entry and skips it.
                if (operacja.NtryDtls[0].TxDtls[0].RltdPties != null)
                {
                    if (k == 1)
                    {
                        // The account Id is checked for null before GetAccountNumber reads its
                        // Item.
                        if (operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct != null && operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct.Id != null)
                        {
                            rachunekNr = GetAccountNumber(operacja.NtryDtls[0].TxDtls[0].RltdPties.DbtrAcct.Id.Item);
                            // As in MapEntryToRecord, a leading slash is stripped only for
                            // incoming payments in the CI variant.
                            if (cdcVariant == CDCWariant.CI && !String.IsNullOrEmpty(rachunekNr) && rachunekNr.Substring(0, 1) == "/")
                            {
                                if (rachunekNr.Length > 1)
                                    rachunekNr = rachunekNr.Substring(1);
                                else
                                    rachunekNr = "";
                            }
                        }
                        if (operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr != null)
                        {
                            BnkServicesCommonTools.ImpPrzel_PodstawPodmiot(
                                operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr.Nm,
                                out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
                        }
                        // The debtor and the structure are passed by ref to FillPartyData, under
                        // the same SEPA and variant condition as in the statement path.
                        if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                            && cdcVariant == CDCWariant.CDC)
                            FillPartyData(operacja.NtryDtls[0].TxDtls[0].RltdPties.Dbtr, ref cdcSEPAInfoForThisPayment);
                    }
                    else if (k == -1)
                    {
                        // For debits the creditor's account number is taken without the slash
                        // handling.
                        if (operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct != null && operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct.Id != null)
                        {
                            rachunekNr = GetAccountNumber(operacja.NtryDtls[0].TxDtls[0].RltdPties.CdtrAcct.Id.Item);
                        }
                        if (operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr != null)
                        {
                            BnkServicesCommonTools.ImpPrzel_PodstawPodmiot(
                                operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr.Nm,
                                out podmiotNazwa1, out podmiotNazwa2, out podmiotNazwa3);
                        }
                        if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                            && cdcVariant == CDCWariant.CDC)
                            FillPartyData(operacja.NtryDtls[0].TxDtls[0].RltdPties.Cdtr, ref cdcSEPAInfoForThisPayment);
                    }

                    if (bankAccount.PrzelewySEPA != KBO_PRZELEWY_SEPA_DOM.prsdWylaczone
                        && cdcVariant == CDCWariant.CDC)
                    {
                        // The ultimate parties fill the origin and final-beneficiary structures,
                        // independent of the payment direction.
                        FillPartyData(operacja.NtryDtls[0].TxDtls[0].RltdPties.UltmtDbtr, ref cdcSEPAInfoOriginTransactionSource);
                        FillPartyData(operacja.NtryDtls[0].TxDtls[0].RltdPties.UltmtCdtr, ref cdcSEPAInfoFinalBeneficiary);
                    }
                }

                // Kwota opisu może być podzielona pomiędzy wiele tagów
                if (operacja.NtryDtls[0].TxDtls[0].RmtInf != null && operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd != null)
                {
                    for (int c = 0; c < operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd.Length; c++)
                    {
                        string s = operacja.NtryDtls[0].TxDtls[0].RmtInf.Ustrd[c];
                        if (c == 0)
                            opis = s;
                        else
                            opis = opis + " " + s;
                    }
                }
                // The references follow the same rules as in MapEntryToRecord: each value is
                // copied only when it is non-empty.
                if (operacja.NtryDtls[0].TxDtls[0].Refs != null && !string.IsNullOrEmpty(operacja.NtryDtls[0].TxDtls[0].Refs.InstrId))
                {
                    identPrzelewuBank = operacja.NtryDtls[0].TxDtls[0].Refs.InstrId; // numer w systemie bankowym
                }
                if (operacja.NtryDtls[0].TxDtls[0].Refs != null && !string.IsNullOrEmpty(operacja.NtryDtls[0].TxDtls[0].Refs.EndToEndId))
                {
                    identPrzelewu = operacja.NtryDtls[0].TxDtls[0].Refs.EndToEndId; // identyfikator przelewu biznesowego
                }
                opis = opis.Replace("|", " ").TrimEnd();

                // A new row object replaces the one created at the start, so no partly filled
                // object is returned.
                ret = new StatementDataForRecordset();
                ret.podmiotNazwa1 = podmiotNazwa1;
                ret.podmiotNazwa2 = podmiotNazwa2;
                ret.podmiotNazwa3 = podmiotNazwa3;
                ret.dataDok = dataKsieg.Item;
                ret.dataDokStr = dataDok;
                ret.rachunekNr = rachunekNr;
                ret.waluta = waluta;
                ret.przychod = przychod;
                ret.rozchod = rozchod;
                ret.opis = opis;
                ret.CDC = true;
                ret.CDCIdentPrzelewuBank = identPrzelewuBank;
                ret.CDCOpis = opis;
                ret.CDCSEPAInfoZlec = cdcSEPAInfoForThisPayment;
                ret.CDCSEPAInfoPierwZlec = cdcSEPAInfoOriginTransactionSource;
                ret.CDCSEPAInfoFinalOdb = cdcSEPAInfoFinalBeneficiary;
                ret.ExpImpID = identPrzelewu; // identyfikator przelewu biznesowego
                ret.splitPay = false;
                ret.splitPayZapisVAT = false;
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Converts a generated account-identification item into a string. Null gives an empty
        /// string, the two generic identification types give their Id, and anything else, such as
        /// an IBAN held as a string, is converted with Convert.ToString.
        /// </summary>
        string GetAccountNumber(object acc)
        {
            string ret = string.Empty;
            if (acc == null)
                return ret;
            if (acc is CDC.GenericAccountIdentification1)
                ret = Convert.ToString(((CDC.GenericAccountIdentification1)acc).Id);
            else if (acc is CDC.GenericAccountIdentification11)
                ret = Convert.ToString(((CDC.GenericAccountIdentification11)acc).Id);
            else
                ret = Convert.ToString(acc);
            return ret;
        }

        object[] SortEntriesByDate(object[] inp)
        {
            // A null or empty input returns null, not an empty array.
            if (inp == null || inp.Length == 0) return null;

            //odwrócenie kolejności wpisów dla dat zgodne ze starą wersją
            int sortTyp = 0;
            int operacjeZDatAll = 0;

            // The type of the first element decides how every element is read. Elements of any
            // other type make the method return null.
            if (inp[0] is CDC.ReportEntry21)
            {
                sortTyp = 1;
                // For statement entries every element is counted as dated, and BookgDt is not
                // checked.
                operacjeZDatAll = inp.Length;
            }
            else if (inp[0] is CDC.ReportEntry2)
            {
                sortTyp = 2;
                // For report entries only elements that have a booking date are counted.
                foreach (var x in inp)
                {
                    CDC.ReportEntry2 ch = x as CDC.ReportEntry2;
                    if (ch.BookgDt != null)
                        operacjeZDatAll++;
                }

            }
            else
                return null;

            // If no element has a booking date, the method returns null.
            if (operacjeZDatAll == 0) return null;

            object[] outdata = new object[inp.Length];
            object[] sourceTab = new object[operacjeZDatAll];
            List<object> pendingOperations = new List<object>();

            // Report entries are split into dated ones, which go to sourceTab, and pending ones,
            // which keep their original order for appending at the end.
            if (sortTyp == 2 && operacjeZDatAll < inp.Length)
            {
                int ip = 0;
                for (int ir = 0; ir < inp.Length; ir++)
                {
                    CDC.ReportEntry2 ch = inp[ir] as CDC.ReportEntry2;
                    if (ch.BookgDt != null)
                    {
                        sourceTab[ip++] = inp[ir];
                    }
                    else
                    {
                        pendingOperations.Add(inp[ir]);
                    }
                }
            }
            else
            {
                for (int ir = 0; ir < inp.Length; ir++)
                    sourceTab[ir] = inp[ir];
            }


            // Walking backwards from the last element, each run of adjacent entries with the same
            // booking day is copied as a block. Within a block the original order is kept, but the
            // blocks come out in reverse order. Example: days [A,A,B,C,C] at indexes 0..4 give
            // [3,4,2,0,1].
            int i = sourceTab.Length - 1;
            int wp = 0;

            while (i >= 0)
            {
                DateTime day;
                if (sortTyp == 1)
                    day = (sourceTab[i] as CDC.ReportEntry21).BookgDt.Item;
                else if (sortTyp == 2)
                    day = (sourceTab[i] as CDC.ReportEntry2).BookgDt.Item;
                else
                    break;

                int imin = i;

                // Moves imin back while the day matches. The run stops at the first entry with a
                // different day, so equal days that are not adjacent form separate runs.
                for (int it = i; it >= 0; it--)
                {
                    DateTime thisday = DateTime.MinValue;
                    if (sortTyp == 1)
                        thisday = (sourceTab[it] as CDC.ReportEntry21).BookgDt.Item;
                    if (sortTyp == 2)
                        thisday = (sourceTab[it] as CDC.ReportEntry2).BookgDt.Item;


                    if (thisday.Date != day.Date)
                        break;

                    imin = it;
                }
                // Copies the run from imin to i in its original order into the next free output
                // slots.
                for (int it = imin; it <= i; it++)
                {
                    outdata[wp++] = sourceTab[it];
                }
                // Continues with the element just before the run that was copied.
                i = imin - 1;
            }
            // Entries without a booking date fill the slots after all dated entries, in their
            // original order.
            if (sortTyp == 2 && operacjeZDatAll < inp.Length)
            {
                int ip = operacjeZDatAll;
                foreach (var x in pendingOperations)
                {
                    outdata[ip++] = x;
                }
            }

            return outdata;
        }
    }
}
