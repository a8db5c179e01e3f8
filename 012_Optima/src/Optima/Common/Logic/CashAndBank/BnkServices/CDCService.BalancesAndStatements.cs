/*
 * Fetches account balances for the selected bank registers and imports a bank statement into a
 * recordset, both through the CDC bank web service. It also matches payment identifiers against
 * the cached payment statuses and copies a returned status onto a cash-and-bank event.
 * PobierzSalda walks the rows of sldPobraneRejestry, opens a session per ticked register and goes
 * through GetBalancesWithThrottle and RequestAccountBalances, then writes the balances back into
 * the row. ImpPrzel_Wyciag asks for a statement through RequestStatement and, when there is no
 * statement, it is empty or its dates do not fit, can switch to importing transaction history
 * instead. The methods share instance state: the log, cdcErrors, currentAccount, cdcVariant and
 * the hasSentRequest/lastRequestTime pair that spaces out requests for the IInzynieringowe
 * variant.
 */
using CDCService.CDC;
using Optima.Common;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Data;


namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public partial class CDCService
    {
        /// <summary>
        /// Metoda weryfikujaca istnienie przelewu w słowniku stanów przelewów
        /// </summary>
        private bool SprawdzPrzelewIstniejeWHOBnk(string jakiIdentPrzelewuBank, ref CDCStatusPrzelewu jakiStatusPrzelewu)
        {
            // The identifier is expected in the form "message-payment". For example "ABC-123"
            // gives message "ABC" and payment "123", and "ABC-" gives an empty payment part. An
            // identifier with no '-' makes pozycje[1] throw. Any text after a second '-' is
            // ignored.
            string[] pozycje = jakiIdentPrzelewuBank.Split('-');

            string jakiIdentKomunikatu = pozycje[0];
            string jakiIdentPrzelewuCDC = pozycje[1];

            CDCStatusPrzelewu pakietWyslany = null;

            // An exact match on the full composite key is tried first; the linear scan below runs
            // only when it fails.
            if (paymentStatuses.TryGetValue(jakiIdentPrzelewuBank, out pakietWyslany))
            {
                jakiStatusPrzelewu = pakietWyslany;

                return true;
            }
            else
            {
                // The fallback returns the first entry, in dictionary enumeration order, whose
                // message identifier matches. If several entries share a message, which one is
                // returned depends on that order.
                foreach (KeyValuePair<string, CDCStatusPrzelewu> komunikat in paymentStatuses)
                {
                    if (komunikat.Value.IdentKomunikatu == jakiIdentKomunikatu)
                    {
                        // An entry matches when the payment part is empty, so "ABC-" accepts any
                        // payment of message ABC. It also matches when the entry's bank payment id
                        // equals the payment part, or when that id is the literal "not provided".
                        if (jakiIdentPrzelewuCDC == string.Empty || komunikat.Value.IdentPrzelewuBank == jakiIdentPrzelewuCDC ||
                            komunikat.Value.IdentPrzelewuBank == "not provided")
                        {
                            pakietWyslany = komunikat.Value;

                            jakiStatusPrzelewu = pakietWyslany;

                            return true;
                        }
                    }
                }

                // On false the ref parameter keeps whatever value the caller passed in.
                return false;
            }
        }

        /// <summary>
        /// Copies a CDC status onto an event. For internal transfers (czyPrzelewWewnetrzny true)
        /// the message identifiers, the sending date, the operator and the selectedPaymentIds entry
        /// are left alone. Message code, text and date are always written. The bank payment id is
        /// replaced only when the operation succeeded.
        /// </summary>
        private void ApplyStatusToEvent(IZdarzenieKB zdarzenie, ZdarzenieCDC _zdarzenieCDC, bool czyPrzelewWewnetrzny)
        {
            if (czyPrzelewWewnetrzny == false)
            {
                zdarzenie.CDCIdent = _zdarzenieCDC.CDCIdentKomunikatu;
                zdarzenie.CDCIdentPrzelewuBank = _zdarzenieCDC.CDCIdentPrzelewuBank;
            }
            // For a successful operation the target event state is taken from the status itself
            // through ObliczStanZdarzeniaKB.
            if (_zdarzenieCDC.CDCStatus.operacjaOK == true)
            {
                StanZdarzenia jakiStan = _zdarzenieCDC.CDCStatus.ObliczStanZdarzeniaKB();

                // Only these three states are ever written to Stan. Any other computed state
                // leaves Stan and the operation history untouched, but the message fields below
                // are still updated.
                if (jakiStan == StanZdarzenia.Odrzucony || jakiStan == StanZdarzenia.Wyslany || jakiStan == StanZdarzenia.Zrealizowany)
                {
                    // The write happens only on a real change. An event that is already in the
                    // computed state is not added to selectedPaymentIds a second time.
                    if (zdarzenie.Stan != (int)jakiStan)
                    {
                        zdarzenie.Stan = (int)jakiStan;

                        if (czyPrzelewWewnetrzny == false)
                        {
                            if (jakiStan == StanZdarzenia.Odrzucony || jakiStan == StanZdarzenia.Wyslany)
                            {
                                // For external transfers that became sent or rejected,
                                // WeryfRach_UstawIdOdpytania is called and the event ID is
                                // collected in selectedPaymentIds, which is instance state shared
                                // beyond this method.
                                zdarzenie.WeryfRach_UstawIdOdpytania();
                                selectedPaymentIds.Add(zdarzenie.ID);
                            }
                        }
                    }

                    // This block sits outside the change check, so a history entry is added for
                    // each accepted state even when Stan did not change. Internal and external
                    // transfers get different operation codes and texts.
                    // NieRejestrujOperacjiStandardowych is set to 1 only after the custom entry
                    // has been added.
                    if (ZapisujHistorieOperacji)
                    {
                        if (czyPrzelewWewnetrzny == true)
                        {
                            ((CDNBase.IStempel)zdarzenie.Stempel).RejestrOperacjiDodaj(2, "Aktualizacja stanu przelewu");
                        }
                        else
                        {
                            ((CDNBase.IStempel)zdarzenie.Stempel).RejestrOperacjiDodaj(128, "Eksport przelewu WebService");
                        }

                        ((CDNBase.IStempel)zdarzenie.Stempel).NieRejestrujOperacjiStandardowych = 1;
                    }
                }

                // jakiStan is still in scope here. Sending date and operator are set for sent or
                // rejected external transfers even when the state was already the same.
                if (czyPrzelewWewnetrzny == false)
                {
                    if (jakiStan == StanZdarzenia.Wyslany || jakiStan == StanZdarzenia.Odrzucony)
                    {
                        zdarzenie.CDCDataWyslania = _zdarzenieCDC.dataWyslania;
                        zdarzenie.CDCOpeID = Context.LoginData.OperatorId;
                    }
                }

                // On success the message text comes from tekstKomunikatu. The failure branch below
                // uses uwagi instead.
                zdarzenie.CDCKodKomunikatu = Convert.ToString(_zdarzenieCDC.CDCStatus.kodKomunikatu);
                zdarzenie.CDCKomunikat = _zdarzenieCDC.CDCStatus.tekstKomunikatu;
            }
            else
            {
                // A failed operation does not change Stan. It only records the code and the
                // remarks text.
                zdarzenie.CDCKodKomunikatu = Convert.ToString(_zdarzenieCDC.CDCStatus.kodKomunikatu);
                zdarzenie.CDCKomunikat = _zdarzenieCDC.CDCStatus.uwagi;
            }

            // The message date is written on both paths, success and failure.
            zdarzenie.CDCDataKomunikatu = _zdarzenieCDC.CDCStatus.dataKomunikatu;

            if (_zdarzenieCDC.CDCStatus.operacjaOK == true)
            {
                // On success the bank payment id from the status wins over the one on the event.
                // For internal transfers this is the only place where the id is updated.
                if (_zdarzenieCDC.CDCStatus.IdentPrzelewuBank != zdarzenie.CDCIdentPrzelewuBank)
                    zdarzenie.CDCIdentPrzelewuBank = _zdarzenieCDC.CDCStatus.IdentPrzelewuBank;
            }
        }

        /// <summary>
        /// Metoda pobiera salda zaznaczonych rejestrów
        /// </summary>
        public void PobierzSalda(CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler, SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler, Optima.Common.Logic.Log.ILog _log)
        {
            // The certificate handlers are kept in fields because they are not passed down to
            // GetBalancesWithThrottle or RequestAccountBalances.
            this.certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            this.selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;
            cdcTypAkcji = CDCTypAkcji.Salda;
            this.log = _log;

            // A new error list on each call, so only errors from this run are collected.
            cdcErrors = new List<global::CDCService.CDCError>();

            CDNBase.IAdoSession session = null;
            string komunikat = string.Empty;
            // sldPobraneRejestry holds every loaded register. Only those whose id is also in
            // sldZaznaczoneRejestry are processed.
            int ileRegistrow = sldPobraneRejestry.Rows.Count;

            // Returning here happens before OpenLevel, so there is no level to close.
            if (ileRegistrow == 0)
            {
                if (log != null)
                    log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcBrakZaznaczonychRejestrowDoPobieraniaSalda);
                return;
            }

            if (log != null)
                log.OpenLevel(CashAndBankResources.cdcPobieranieSaldaRejestrow);
            // The pre-increment with a start of -1 makes i run from 0 to ileRegistrow - 1, the
            // same as a standard for loop.
            for (int i = -1; ++i < ileRegistrow;)
            {
                try
                {
                    DataRow registrSQL = sldPobraneRejestry.Rows[i];

                    int id = Convert.ToInt32(registrSQL["BRa_BRaID"]);

                    // Rows that are not ticked are skipped before any session is created.
                    if (!sldZaznaczoneRejestry.Contains(id))
                        continue;

                    // Each register gets its own session, which the inner finally disposes. A
                    // "continue" or error before the inner try leaves it to the outer finally.
                    session = Context.OptimaAccess.CreateSession();

                    // The account is stored in the currentAccount field because
                    // RequestAccountBalances reads its number and bank address from there rather
                    // than from a parameter.
                    currentAccount = (IRachunek)session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + id);
                    komunikat = "Rejestr [" + currentAccount.Akronim + "]";

                    // The format of the account's bank decides whether the register uses CDC at
                    // all. For a non-CDC format the register is skipped and the outer finally
                    // disposes the session.
                    IBnkFormatWym cdFormatPampe = (IBnkFormatWym)session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + currentAccount.Bank.Format);
                    if (CashAndBankHelper.GetBnkExchangeFormatType(cdFormatPampe) != BnkExchangeFormatType.CDC)
                        continue;
                    // cdcVariant comes from the bank's format. The format object actually passed
                    // to the request below is loaded separately from the row's FormatID column.
                    cdcVariant = (CDCWariant)cdFormatPampe.CDCWariant;
                    int ident_banku = Convert.ToInt32(registrSQL["FormatID"]);
                    IBnkFormatWym cdFormatWymiany = (IBnkFormatWym)session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + ident_banku);

                    CDCStatusPrzelewu cdcStatusPrzel = null;

                    bool pobranoSalda = false;

                    try
                    {
                        // The row's current values are passed in by ref. If the response lacks one
                        // balance type, the old value survives. For example, a reply with only
                        // CLAV updates CDCSaldoDost and leaves CDCSaldoZaks as it was.
                        decimal jakieSaldoZaks = Convert.ToDecimal(registrSQL["CDCSaldoZaks"]);
                        decimal jakieSaldoDost = Convert.ToDecimal(registrSQL["CDCSaldoDost"]);
                        string jakaWaluta = Convert.ToString(registrSQL["CDCWaluta"]);
                        GetBalancesWithThrottle(out cdcStatusPrzel, cdFormatWymiany, ref jakieSaldoZaks, ref jakieSaldoDost, ref jakaWaluta);

                        registrSQL["CDCSaldoZaks"] = jakieSaldoZaks;
                        registrSQL["CDCSaldoDost"] = jakieSaldoDost;
                        registrSQL["CDCWaluta"] = jakaWaluta;
                        // Status text and remarks are joined with a space. On success uwagi is
                        // empty, so a trailing space remains.
                        registrSQL["CDCKomunikat"] = cdcStatusPrzel.tekstKomunikatu + " " + cdcStatusPrzel.uwagi;
                        // CDCPobrano becomes 1 only when at least one balance arrived. When
                        // neither arrived, the previous value stays, yet pobranoSalda is still
                        // set, so the info log below is written.
                        if (cdcStatusPrzel.operacjaOK)
                            registrSQL["CDCPobrano"] = 1;
                        pobranoSalda = true;
                    }
                    catch (Exception ex)
                    {
                        // cdcStatusPrzel is an out argument, so the error text and remarks that
                        // RequestAccountBalances set in its catch are visible here even though it
                        // threw.
                        registrSQL["CDCKomunikat"] = cdcStatusPrzel.tekstKomunikatu + " " + cdcStatusPrzel.uwagi;
                        // -1 marks a failed fetch in the row, in contrast to 1 for success.
                        registrSQL["CDCPobrano"] = -1;

                        LogCDCError(ex, string.Format(CashAndBankResources.cdcSaldaRejestruNiePobrane, komunikat));
                    }
                    finally
                    {
                        (session as IDisposable).Dispose();
                        // Clearing the reference stops the outer finally from disposing the same
                        // session again.
                        session = null;
                    }

                    // Only a completed fetch is logged as info. Failures are reported through
                    // LogCDCError.
                    if (log != null && pobranoSalda == true)
                    {
                        log.Append(Optima.Common.Logic.Log.EventType.Info, komunikat + (cdcStatusPrzel != null ? " - " + cdcStatusPrzel.tekstKomunikatu : string.Empty));
                    }
                }
                catch (Exception ex)
                {
                    // This catch covers failures outside the inner try, such as creating the
                    // session, the account or the format objects. It writes nothing into the row.
                    LogCDCError(ex, string.Format(CashAndBankResources.cdcSaldaRejestruNiePobrane, komunikat));
                }
                finally
                {
                    if (session != null)
                    {
                        (session as IDisposable).Dispose();
                        session = null;
                    }
                }

                // The stop request is checked after every row, including rows that were skipped,
                // so a stop takes effect before the next register.
                if (log != null && log.StopRequested == true)
                    break;
            }

            // Closes the level opened before the loop, also when the loop ended through a stop
            // request.
            if (log != null)
                log.CloseLevel();
        }

        /// <summary>
        /// Metoda pobiera salda z banku za pomocą usługi bankowej
        /// </summary>
        private bool GetBalancesWithThrottle(out CDCStatusPrzelewu cdcStatusPrzel, IBnkFormatWym cdFormatWymiany, ref decimal jakieSaldoZaks, ref decimal jakieSaldoDost, ref string jakaWaluta)
        {
            // Enforces a minimum gap of requestDelaySeconds between requests for the
            // IInzynieringowe variant. The gap is shared with the statement import through
            // hasSentRequest and lastRequestTime. Other variants and a null format skip the wait.
            try
            {
                if (cdFormatWymiany != null && cdFormatWymiany.CDCWariant == (int)CDCWariant.IInzynieringowe)
                {
                    if (hasSentRequest == true)
                    {
                        TimeSpan roznicaCzasowa = DateTime.Now - lastRequestTime;
                        if (roznicaCzasowa.TotalSeconds < requestDelaySeconds)
                        {
                            // Convert.ToInt32 rounds to the nearest whole number, with ties to
                            // even. With a delay of 5 and 2.4 s elapsed it waits 3 s. With 2.6 s
                            // elapsed it rounds to 3 and waits 2 s.
                            int czasDoZaczekania = requestDelaySeconds - Convert.ToInt32(roznicaCzasowa.TotalSeconds);
                            System.Threading.Thread.Sleep(1000 * czasDoZaczekania);
                        }
                    }
                    hasSentRequest = true;
                    // The timestamp is taken before the request is sent, so the next wait is
                    // measured from the start of this call.
                    lastRequestTime = DateTime.Now;
                }

                return RequestAccountBalances(cdFormatWymiany, out cdcStatusPrzel, ref jakieSaldoZaks, ref jakieSaldoDost, ref jakaWaluta);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Metoda ladowania salda za pomocą przekazanego formatu
        /// </summary>
        private bool RequestAccountBalances(IBnkFormatWym cdcBankFormatWym, out CDCStatusPrzelewu cdcStatusPrzel, ref decimal jakieSaldoZaks, ref decimal jakieSaldoDost, ref string jakaWaluta)
        {
            // The status object is created before anything can throw, so the out parameter is
            // assigned on every path, including exceptions.
            cdcStatusPrzel = new CDCStatusPrzelewu();

            try
            {
                //tworze obiekt bankowy wysyłany do usługi bankowej
                global::CDCService.CDC.GetAccountBalanceRequestType getAcctRqst = new global::CDCService.CDC.GetAccountBalanceRequestType();
                getAcctRqst.Document = new global::CDCService.CDC.Document();
                getAcctRqst.Document.GetAcct = new global::CDCService.CDC.GetAccountV04();
                getAcctRqst.Document.GetAcct.MsgId = new global::CDCService.CDC.MessageIdentification();
                // pobieram identyfikator komunikatu
                getAcctRqst.Document.GetAcct.MsgId.Id = NewMessageId();
                getAcctRqst.Document.GetAcct.AcctQryDef = new global::CDCService.CDC.AccountQueryDefinition4();
                getAcctRqst.Document.GetAcct.AcctQryDef.AcctCrit = new global::CDCService.CDC.AccountCriteriaDefinition4Choice();
                // tworze obiekt AccountCriteria4 - odpowiada znacznikowi AcctCrit
                global::CDCService.CDC.AccountCriteria4 acctCrit = new global::CDCService.CDC.AccountCriteria4();
                // The query holds exactly one search criterion with one account identification,
                // chosen as a bank account id.
                acctCrit.SchCrit = new CashAccountSearchCriteria4[1];
                acctCrit.SchCrit[0] = new CashAccountSearchCriteria4();
                acctCrit.SchCrit[0].AcctId = new AccountIdentificationSearchCriteriaChoice[1];
                acctCrit.SchCrit[0].AcctId[0] = new AccountIdentificationSearchCriteriaChoice();
                acctCrit.SchCrit[0].AcctId[0].ItemElementName = ItemChoiceType1.BkAcctId;
                acctCrit.SchCrit[0].AcctId[0].Item = new AccountIdentification1Choice();
                AccountIdentification1Choice acc = (AccountIdentification1Choice)acctCrit.SchCrit[0].AcctId[0].Item;
                // numer konta
                acc.Item = BnkServicesCommonTools.BnkRachunekNr(currentAccount.RachunekNr, BnkServicesCommonTools.RachunekNrKodKrajuAkcja.DopiszKK, ((CDNHeal.IAdres)currentAccount.Bank.Adres).Kraj, Context);
                acc.ItemElementName = ItemChoiceType.IBAN;
                // Two balance details are requested, CLAV and OPBD, both with ACRDSET as the
                // counterparty type. These are ISO 20022 balance type codes for closing available
                // and opening booked.
                acctCrit.SchCrit[0].Bal = new BalanceDetails4[2];
                acctCrit.SchCrit[0].Bal[0] = new BalanceDetails4();
                acctCrit.SchCrit[0].Bal[0].BalTp = new BalanceType3Choice[1];
                acctCrit.SchCrit[0].Bal[0].BalTp[0] = new BalanceType3Choice();
                acctCrit.SchCrit[0].Bal[0].BalTp[0].Item = BalanceType10Code.CLAV;
                acctCrit.SchCrit[0].Bal[0].CtrPtyTp = BalanceCounterparty1Code.ACRDSET;

                acctCrit.SchCrit[0].Bal[1] = new BalanceDetails4();
                acctCrit.SchCrit[0].Bal[1].BalTp = new BalanceType3Choice[1];
                acctCrit.SchCrit[0].Bal[1].BalTp[0] = new BalanceType3Choice();
                acctCrit.SchCrit[0].Bal[1].BalTp[0].Item = BalanceType10Code.OPBD;
                acctCrit.SchCrit[0].Bal[1].CtrPtyTp = BalanceCounterparty1Code.ACRDSET;

                getAcctRqst.Document.GetAcct.AcctQryDef.AcctCrit.Item = acctCrit;

                // A null response is handled in the else branch below, which reports that the
                // certificate choice was withdrawn and returns false without touching the
                // balances.
                global::CDCService.CDC.GetAccountBalanceResponseType resp = GetAccountBalance(getAcctRqst, cdcBankFormatWym);

                if (resp != null)
                {
                    bool balanceInterimAvailable = false;
                    bool balanceOpeningBooked = false;

                    // With no account report in the response, both flags stay false and the status
                    // ends up as "neither balance".
                    if (resp.Document.RtrAcct != null && resp.Document.RtrAcct.Item != null)
                    {
                        global::CDCService.CDC.Accounts4 accts = (global::CDCService.CDC.Accounts4)resp.Document.RtrAcct.Item;
                        //szukam elementu, który zawiera informacje o saldach, które nas interesują
                        for (int i = 0; i < accts.AcctRpt.Length; i++)
                        {
                            global::CDCService.CDC.CashAccountDetails4 acctDet = (global::CDCService.CDC.CashAccountDetails4)accts.AcctRpt[i].Item;
                            //pobieram walutę elementu
                            jakaWaluta = acctDet.Ccy;

                            for (int j = 0; j < acctDet.MulBal.Length; j++)
                            {
                                // saldo balanceObj.Amt - Określa wartość pieniężną salda
                                decimal amt = acctDet.MulBal[j].Amt;

                                // The sign comes from the credit/debit indicator: CRDT gives +1
                                // and DBIT gives -1. Any other value leaves 0 and zeroes the
                                // balance. For example, 150.00 with DBIT is stored as -150.00.
                                int isMinus = 0;
                                if (acctDet.MulBal[j].CdtDbtInd == global::CDCService.CDC.CreditDebitCode.CRDT) //sprawdzam czy typ salda to KREDYTOWE
                                {
                                    isMinus = 1;
                                }
                                else if (acctDet.MulBal[j].CdtDbtInd == global::CDCService.CDC.CreditDebitCode.DBIT)
                                    isMinus = -1;

                                // Only CLAV and OPBD are used. Balance entries of any other type
                                // are read but ignored.
                                BalanceType10Code1 bil = (BalanceType10Code1)acctDet.MulBal[j].Tp.Item;

                                // sprawdzam czy balanceObj.Tp.Item ma wartość BalanceType10Code.CLAV
                                if (bil == BalanceType10Code1.CLAV) //-tak
                                {
                                    //zapisuje saldo dostepne
                                    jakieSaldoDost = isMinus * amt;
                                    balanceInterimAvailable = true;
                                }
                                else
                                {
                                    //balanceObj.Tp.Item ma wartość BalanceType10Code.OPBD
                                    if (bil == BalanceType10Code1.OPBD) //-tak
                                    {
                                        // zapisuje saldo zaksiegowane
                                        jakieSaldoZaks = isMinus * amt;
                                        balanceOpeningBooked = true;
                                    }
                                }
                            }//for
                        }
                    }//if

                    // sprawdzam stan flag
                    if (balanceInterimAvailable == true && balanceOpeningBooked == true)
                    {
                        // wypelniam komunikat o sukcesie
                        cdcStatusPrzel.operacjaOK = true;
                        cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcPobranoObaSalda;
                    }
                    else if (balanceInterimAvailable == true && balanceOpeningBooked == false)
                    {
                        // wypelniam komunikat o sukcesie i czesciowym pobraniu
                        cdcStatusPrzel.operacjaOK = true;
                        cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcPobranoTylkoSaldoDostepne;
                    }
                    else if (balanceInterimAvailable == false && balanceOpeningBooked == true)
                    {
                        // wypelniam komunikat o sukcesie i czesciowym pobraniu
                        cdcStatusPrzel.operacjaOK = true;
                        cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcPobranoTylkoSaldoZaksiegowane;
                    }
                    else if (balanceInterimAvailable == false && balanceOpeningBooked == false)
                    {
                        // wypelniam komunikat o porażce
                        cdcStatusPrzel.operacjaOK = false;
                        cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcNiePobranoWOdpowiedziBrakObuSald;
                    }
                    cdcStatusPrzel.uwagi = string.Empty;
                }
                else
                {
                    cdcStatusPrzel.operacjaOK = false;
                    cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcNiePobranoUzytkownikWycofalSieZWyboruCertyfikatu;

                    return false;
                }
            }
            catch (Exception e)
            {
                // The status is filled before rethrowing, so callers that catch the exception can
                // still show its text and remarks, as PobierzSalda does.
                cdcStatusPrzel.operacjaOK = false;
                cdcStatusPrzel.tekstKomunikatu = CashAndBankResources.cdcBladPobieraniaSald;
                cdcStatusPrzel.dataKomunikatu = DateTime.Now;
                cdcStatusPrzel.uwagi = string.Format(CashAndBankResources.cdcBladWysylaniaZadania, "GetAccountBalanceRequest", ClientIdentifier);

                throw e;
            }

            return true;
        }

        #region ImpPrzel_Wyciag

        /// <summary>
        /// Import przelewów z wyciągu - czyli wczytywanie do rekordsetu operacji przychodzące
        /// </summary>
        public ADODB.Recordset ImpPrzel_Wyciag(
            ShowMessageDelegate showMessageHandler,
            CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler,
            SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler,
            ImportTransactionHistoryInsteadOfBankStatementQuestionDelegate importTransactionHistoryInsteadOfBankStatementQuestionHandler,
            Optima.Common.Logic.Log.ILog _log,
            out bool _pobranoWyciag)
        {
            // The impSaldoBO, impSaldoBZ and impPobranoWyciag fields are reset on every call, so
            // values from a previous import never leak into this one.
            this.certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            this.selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;
            cdcTypAkcji = CDCTypAkcji.Import;

            ADODB.Recordset rs = null;
            impSaldoBO = 0;
            impSaldoBZ = 0;
            impPobranoWyciag = false;
            // Records whether the transaction-history path was taken. The final catch uses it to
            // pick the matching error message.
            bool isHOZamisWyc = false;
            _pobranoWyciag = false;

            this.log = _log;
            //inicjalizuje liste na błędy, które mogłyby wystąpic w czasie importu z CDCService
            cdcErrors = new List<global::CDCService.CDCError>();

            CDNBase.IAdoSession session = null;

            try
            {
                if (log != null)
                    log.OpenLevel(CashAndBankResources.cdcGetAccStatPobieranie);

                // The checks below read bankAccount and bankReport. The finally block disposes
                // this session on every exit, including the early returns.
                session = OpenSessionWithBankObjects();
                // czy nie próbujemy importować wyciągu dla rejestru typu kasa
                if (bankAccount.Typ == 1) // rtKasa =1
                {
                    // A cash-type register cannot receive a statement. The method returns null
                    // after logging the error.
                    LogHelper.LogError(logger, log, CashAndBankResources.cdcImportWyciagowNiemozliwyDoRejestruTypuKasa, null);
                    if (log != null)
                        log.CloseLevel();
                    return rs;
                }

                // Sprawdzam, czy raport nadaje się do importu
                if (BnkServicesCommonTools.CheckReportForImport(bankReport, false, log) == false)
                {
                    if (log != null)
                        log.CloseLevel();
                    return rs;
                }

                GetStatementResponseType resp = null;
                try
                {
                    // The same spacing logic as GetBalancesWithThrottle, here keyed on the
                    // cdcVariant field and bankFormat.
                    if (bankFormat != null && cdcVariant == CDCWariant.IInzynieringowe)
                    {
                        if (hasSentRequest == true)
                        {
                            TimeSpan roznicaCzasowa = DateTime.Now - lastRequestTime;
                            if (roznicaCzasowa.TotalSeconds < requestDelaySeconds)
                            {
                                int czasDoZaczekania = requestDelaySeconds - Convert.ToInt32(roznicaCzasowa.TotalSeconds);
                                System.Threading.Thread.Sleep(1000 * czasDoZaczekania);
                            }
                        }
                        hasSentRequest = true;
                        lastRequestTime = DateTime.Now;
                    }

                    // Test-file switch: when the account-report test response exists but the
                    // statement test response does not, transaction history is imported instead of
                    // a statement.
                    if (!System.IO.File.Exists(System.IO.Path.Combine(ExchangeAndLogFilesFolder, "_CDC_GetStatementTestResponse.xml")) &&
                        System.IO.File.Exists(System.IO.Path.Combine(ExchangeAndLogFilesFolder, "_CDC_GetAccountReportTestResponse.xml")))   //HO za wyciąg
                    {
                        isHOZamisWyc = true;
                        rs = ImportHistOperacjiZamiastWyciaguBankowego(session, log);
                        return rs;
                    }
                    else
                    {
                        // RequestStatement may also read its response from a test file instead of
                        // calling the service.
                        resp = RequestStatement();
                    }

                    // The level opened at the start is closed once the request succeeds. Later
                    // steps open their own levels.
                    if (log != null)
                        log.CloseLevel();
                }
                catch (Exception ex)
                {
                    // "No operations" is recognised either from the exception message or from any
                    // collected CDC error with code E502. Both cases are treated the same.
                    var noOperationsInPeriod = ex.Message.Contains("No operations in selected time period");
                    
                    if (!noOperationsInPeriod && cdcErrors.Count > 0)
                    {
                        foreach (global::CDCService.CDCError soapError in cdcErrors)
                        {
                            if (soapError.errCode == "E502")
                            {
                                noOperationsInPeriod = true;
                                break;
                            }
                        }
                    }

                    if (noOperationsInPeriod)
                    {
                        if (log != null)
                        {
                            log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcBrakWyciaguNaZadanaDate);
                            log.CloseLevel();
                        }

                        // pytanie, czy uzupełnić raport historią operacji
                        if (ConfirmImportForDate(showMessageHandler) != Optima.Common.Logic.Messages.ViewResult.Yes)
                        {
                            return rs;
                        }
                        if (log != null)
                            log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcOdczytHOZaZadanyOkres);

                        isHOZamisWyc = true;

                        // A statement request was just sent, so the full requestDelaySeconds is
                        // waited before the history request instead of the remaining gap.
                        if (bankFormat != null && cdcVariant == CDCWariant.IInzynieringowe)
                        {
                            System.Threading.Thread.Sleep(1000 * requestDelaySeconds);
                        }


                        //załaduje historię operacji
                        rs = ImportHistOperacjiZamiastWyciaguBankowego(session, log);
                        return rs;
                    }
                    else
                    {
                        if (log != null)
                            log.CloseLevel();
                        // Any other failure is rethrown to the outer catch, which logs it with the
                        // statement or history message.
                        throw;
                    }
                }

                // Reached only when RequestStatement returned null without throwing. The log level
                // is already closed at this point.
                if (resp == null) //wyciag sie nie pobral
                {
                    return null;
                }
                // A response of the wrong shape throws here through TranslateException and ends in
                // the outer catch.
                global::CDCService.CDC.AccountStatement2[] accStmt = GetStatementsFromResponse(resp);
                // No statement at all leads to the same question and history fallback as the "no
                // operations" error.
                if (accStmt == null || accStmt.Length == 0)
                {
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcBrakWyciaguNaZadanaDate);

                    // pytanie, czy uzupełnić raport historią operacji
                    if (ConfirmImportForDate(showMessageHandler) != Optima.Common.Logic.Messages.ViewResult.Yes)
                    {
                        return rs; // tutaj ciągle null
                    }

                    isHOZamisWyc = true;
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcOdczytHOZaZadanyOkres);

                    if (bankFormat != null && cdcVariant == CDCWariant.IInzynieringowe)
                    {
                        System.Threading.Thread.Sleep(1000 * requestDelaySeconds);
                    }

                    //załaduje historię operacji
                    rs = ImportHistOperacjiZamiastWyciaguBankowego(session, log);
                    return rs;
                }

                // wypełniam obiekt, który zawiera informacje o raporcie bankowym (stronicowanie, data, kod waluty, salda itp.)
                global::CDCService.CDC.AccountStatement2 accStmtObj = accStmt[0];

                // wypełniam obiekt, który zawiera informacje o raporcie bankowym (stronicowanie, data, kod waluty, salda itp.) wykorzystywany w programie
                DaneNaglowkaWyciagu daneNaglownaWyciagu = ReadStatementHeader(accStmtObj);
                // The header balances are stored in the fields even if the code later switches to
                // transaction history.
                impSaldoBO = daneNaglownaWyciagu.SaldoBO;
                impSaldoBZ = daneNaglownaWyciagu.SaldoBZ;

                // weryfikacja, czy data z naglowka raportu na bank nie mieści się w możliwej tolerancji daty w raporcie w systemie FK
                if (bankReport.DataOtw < daneNaglownaWyciagu.Od || bankReport.DataZam > daneNaglownaWyciagu.Do)
                {
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, string.Format(CashAndBankResources.cdcWyciagBankowySzerszyZakresRKB,
                             bankReport.DataZam, daneNaglownaWyciagu.Od, daneNaglownaWyciagu.Do));

                    ImportTransactionHistoryInsteadOfBankStatementAnswer odpowiedzISF;
                    if (importTransactionHistoryInsteadOfBankStatementQuestionHandler != null)
                    {
                        odpowiedzISF = importTransactionHistoryInsteadOfBankStatementQuestionHandler(Context, bankReport.DataZam, daneNaglownaWyciagu.Od, daneNaglownaWyciagu.Do);
                    }
                    else
                    {
                        // Without a question handler the default answer is to import transaction
                        // history.
                        odpowiedzISF = ImportTransactionHistoryInsteadOfBankStatementAnswer.ImportTransactionHistory;
                    }

                    if (odpowiedzISF == ImportTransactionHistoryInsteadOfBankStatementAnswer.Cancel)
                    {
                        if (log != null)
                            log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcRezygnacjaZImportuHO);
                        return rs;
                    }
                    else if (odpowiedzISF == ImportTransactionHistoryInsteadOfBankStatementAnswer.ImportTransactionHistory)
                    {
                        if (log != null)
                            log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcOdczytHOZaZadanyOkres);

                        isHOZamisWyc = true;

                        //załaduje historię operacji
                        rs = ImportHistOperacjiZamiastWyciaguBankowego(session, log);
                        return rs;
                    }
                    else if (odpowiedzISF == ImportTransactionHistoryInsteadOfBankStatementAnswer.ImportBankStatement)
                    {
                        if (log != null)
                            log.Append(Optima.Common.Logic.Log.EventType.Info, string.Format(CashAndBankResources.cdcImportPobranegoWyciaguMimoNiezgodnosciDat));
                    }
                }

                // wypelniam tablice zawierającą dane przelwe (pojedyncze operacji) wyciągu (komunikatu)
                global::CDCService.CDC.ReportEntry21[] reportEntry = GetEntries(accStmtObj);

                // A statement with no entries leads to the same question and history fallback.
                if (reportEntry == null || reportEntry.Length == 0)
                {
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcWyciagZaZadanyOkresNieZawieraPozycji);

                    // pytanie, czy uzupełnić raport historią operacji
                    if (ConfirmImportForDate(showMessageHandler) != Optima.Common.Logic.Messages.ViewResult.Yes)
                    {
                        return rs;
                    }
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcOdczytHOZaZadanyOkres);

                    isHOZamisWyc = true;

                    if (bankFormat != null && cdcVariant == CDCWariant.IInzynieringowe)
                    {
                        System.Threading.Thread.Sleep(1000 * requestDelaySeconds);
                    }


                    //załaduje historię operacji
                    rs = ImportHistOperacjiZamiastWyciaguBankowego(session, log);
                    return rs;
                }
                // Set once the statement has entries. It stays true even if every entry later
                // fails to map.
                _pobranoWyciag = true;

                // Entries are sorted by date, so records reach the recordset in date order.
                var entriesObj = SortEntriesByDate(reportEntry);

                if (log != null)
                    log.OpenLevel(CashAndBankResources.cdcWczytywaniePrzelewowZSystemuBankowego);

                List<StatementDataForRecordset> wyciag = new List<StatementDataForRecordset>();
                for (int i = 0; i < entriesObj.Length; i++)
                {
                    StatementDataForRecordset newDataRecord = new StatementDataForRecordset();
                    // A failing entry is logged with its index i and skipped. The remaining
                    // entries are still imported.
                    try
                    {
                        newDataRecord = MapEntryToRecord(entriesObj[i] as global::CDCService.CDC.ReportEntry21);
                    }
                    catch (Exception exPrz)
                    {
                        LogCDCError(exPrz, string.Format(CashAndBankResources.cdcPrzelewHashNrNieZostalWczytany, i));

                        continue;
                    }

                    wyciag.Add(newDataRecord);

                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, BnkServicesCommonTools.ImpPrzel_OpisPrzelewu(newDataRecord));
                }

                if (log != null)
                    log.CloseLevel();

                // dopisywanie przelewów do rekordsetu wynikowego
                BnkServicesCommonTools.DodajZeSprawdzeniemDuplikatow(wyciag, impRachunekID, impRaportKBID, cdcVariant, Context, log, ref rs);

                // impPobranoWyciag is set only after the records were added, unlike
                // _pobranoWyciag, which is set before mapping.
                impPobranoWyciag = true;
            }
            catch (Exception e)
            {
                // Errors are logged here, not rethrown, so callers get rs as it stood, which is
                // often null.
                LogCDCError(e, isHOZamisWyc ? CashAndBankResources.cdcHONieZostalaWczytana : CashAndBankResources.cdcWyciagNieZostalWczytany);
                if (log != null)
                    log.CloseLevel();
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }
            return rs;
        }

        /// <summary>
        /// Pytanie, czy uzupełnić raport historią operacji za datę zamknięcia raportu
        /// </summary>
        private Optima.Common.Logic.Messages.ViewResult ConfirmImportForDate(ShowMessageDelegate showMessageHandler)
        {
            // Yes is the default when there is no handler. The question shows the report's closing
            // date.
            Optima.Common.Logic.Messages.ViewResult odpowiedz = ViewResult.Yes;
            if (showMessageHandler != null)
            {
                odpowiedz = showMessageHandler(Context, OptimaMessageId.DalnerixPayment_UzupelnicRaportOnDzien, new MessageParameter("data", bankReport.DataZam.ToYYYYMMDD("-")));

                // Any answer other than Yes is logged as giving up the history import.
                if (odpowiedz != ViewResult.Yes)
                    if (log != null)
                        log.Append(Optima.Common.Logic.Log.EventType.Info, CashAndBankResources.cdcRezygnacjaZImportuHO);
            }
            return odpowiedz;
        }

        private GetStatementResponseType RequestStatement()
        {
            GetStatementResponseType retType = null;
            try
            {
                //tworze obiekt bankowy wysyłany do usługi bankowej
                global::CDCService.CDC.GetStatementRequestType getStmtRqst = new global::CDCService.CDC.GetStatementRequestType();
                getStmtRqst.Document = new global::CDCService.CDC.Document5();
                getStmtRqst.Document.GetStmt = new global::CDCService.CDC.GetStatement();
                getStmtRqst.Document.GetStmt.MsgId = new global::CDCService.CDC.MessageIdentyfication1();
                // pobieram identyfikator komunikatu
                getStmtRqst.Document.GetStmt.MsgId.Id = NewMessageId();

                getStmtRqst.Document.GetStmt.StmtQryDef = new global::CDCService.CDC.StatementQueryDefinition();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit = new global::CDCService.CDC.StatementCriteria();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit = new global::CDCService.CDC.NewCriteria1();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit = new global::CDCService.CDC.SearchCriteria1();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.AcctId = new global::CDCService.CDC.AccountIdentification1();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.AcctId.EQ = new global::CDCService.CDC.AccountIdentification3Choice1();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.AcctId.EQ.Item = BnkServicesCommonTools.BnkRachunekNr(bankAccount.RachunekNr, BnkServicesCommonTools.RachunekNrKodKrajuAkcja.DopiszKK, ((CDNHeal.IAdres)bankAccount.Bank.Adres).Kraj, Context);
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.AcctId.EQ.ItemElementName = ItemChoiceType22.IBAN1;
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtValDt = new global::CDCService.CDC.StatementValueSearch();
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtValDt.DtSch = new global::CDCService.CDC.DatePeriodDetails4();
                // The date comes from the SQL server rather than the local clock.
                DateTime serverDate = Context.Data.SqlUtils.GetSqlToday();
                // Only the IClient variant caps the requested date at the server's today. For
                // example, a report closing tomorrow asks for today's statement. Other variants
                // send DataZam unchanged.
                if (cdcVariant == CDCWariant.IClient)
                {
                    if (bankReport.DataZam.Date > serverDate)
                        getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtValDt.DtSch.Item = serverDate;
                    else
                        getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtValDt.DtSch.Item = bankReport.DataZam;
                }
                else
                    getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtValDt.DtSch.Item = bankReport.DataZam;

                // The statement is always requested in MT940 format.
                getStmtRqst.Document.GetStmt.StmtQryDef.StmtCrit.NewCrit.SchCrit.StmtFrmt = global::CDCService.CDC.StatementFormat.MT940;
                string testFile = System.IO.Path.Combine(ExchangeAndLogFilesFolder, "_CDC_GetStatementTestResponse.xml");
                // When the test response file exists, it is deserialised and returned and the
                // service is not called.
                if (System.IO.File.Exists(testFile))
                {
                    retType = new GetStatementResponseType();
                    object respTest;
                    DeSerializeXML(testFile, out respTest, typeof(global::CDCService.CDC.GetStatementResponse));
                    retType.Item = (respTest as global::CDCService.CDC.GetStatementResponse).GetStatementResponse1.Item;
                }
                else
                {
                    retType = GetStatement(getStmtRqst);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retType;
        }

        private global::CDCService.CDC.AccountStatement2[] GetStatementsFromResponse(GetStatementResponseType resp)
        {
            try
            {
                // The cast succeeds only when Item is a Document6. Any other type, or a missing
                // part of the chain, throws and is passed through TranslateException.
                return ((global::CDCService.CDC.Document6)resp.Item).BkToCstmrStmt.Stmt;
            }
            catch (Exception ex)
            {
                throw TranslateException(ex);
            }
        }
        #endregion

    }
}
