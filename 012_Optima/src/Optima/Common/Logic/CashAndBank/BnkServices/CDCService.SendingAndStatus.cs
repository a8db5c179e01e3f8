/*
 * Sends credit-transfer requests to the bank service and writes each payment's result back onto
 * its cash-and-bank events. It also fetches status reports for payments that were already sent,
 * either for selected batches or for the current selection or filter, and removes payments that
 * reached a final status from their batch. SendPayments builds the request, calls one of three
 * senders and matches the bank's immediate response to each payment through
 * ApplyStatusFromDocument. The status path runs AktualizujStanPrzelewow, then QueryPaymentStatus,
 * FetchPaymentStatusReport and ApplyStatusReport, sharing the paymentStatuses cache, cdcVariant,
 * the request-throttling fields and the log across these calls. AktualizujStanPrzelewow must reset
 * paymentStatuses before any lookup, because FetchPaymentStatusReport reads it unguarded.
 */
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Optima.Common.Logic.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CDC = global::CDCService.CDC;
using OP_KASBOLib;
using CDNBase;
using System.Threading;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public partial class CDCService
    {
        /// <summary>
        /// Puts every payment into one transfer request under a single new message id, one PmtInf
        /// per payment in list order. It then sends the request as SEPA, foreign or domestic;
        /// isSEPA is read only when isZagraniczny is true. A failed send is caught and turned into
        /// a shared failure status, so the marking loop below still runs and records the failure on
        /// every event.
        /// </summary>
        private void SendPayments(List<RichPayment> payments, bool isZagraniczny, bool isSEPA = false)
        {
            CDC.TransferRequestType request = new CDC.TransferRequestType();
            request.Document = new CDC.Document16();
            request.Document.CstmrCdtTrfInitn = new CDC.CustomerCreditTransferInitiationV03();
            // The same id becomes GrpHdr.MsgId, is stored as CDCIdentKomunikatu and CDCIdent on
            // every event, and is compared with OrgnlMsgId in the response. Later status queries
            // ask the bank by this id.
            string id = NewMessageId();
            request.Document.CstmrCdtTrfInitn.GrpHdr = BuildGroupHeader(id, payments.Count, isZagraniczny);
            // The array position of each payment matches the 1-based count used later to match
            // responses whose end-to-end id is "not provided".
            request.Document.CstmrCdtTrfInitn.PmtInf = new CDC.PaymentInstructionInformation3[payments.Count];
            int i = 0;
            foreach (RichPayment rPayment in payments)
                request.Document.CstmrCdtTrfInitn.PmtInf[i++] = rPayment.payment;

            // On success only operacjaOK is set here, so dataKomunikatu and uwagi keep the
            // defaults of a new CDCStatusPrzelewu unless the bank response replaces the status.
            CDCStatusPrzelewu statusOdpowiedzi = new CDCStatusPrzelewu();
            // Stays null when sending throws, which makes the per-payment loop skip response
            // parsing.
            CDC.GetPaymentStatusReportResponseType odpowiedzNaPostValidate = null;
            try
            {
                if (isZagraniczny)
                {
                    if (isSEPA)
                    {
                        odpowiedzNaPostValidate = SendSepaTransfer(request);
                    }
                    else
                    {
                        odpowiedzNaPostValidate = SendForeignTransfer(request);
                    }
                }
                else
                {
                    odpowiedzNaPostValidate = SendDomesticTransfer(request, false);
                }
                // Reached only when the sender returned without throwing. One payment selects the
                // singular message and several select the plural one.
                statusOdpowiedzi.operacjaOK = true;
                if (payments.Count == 1)
                {
                    log?.Append(EventType.Info, CashAndBankResources.cdcWyslanoPomyslniePrzelew);
                }
                else
                {
                    log?.Append(EventType.Info, CashAndBankResources.cdcWyslanoPomyslniePrzelewy);
                }
            }
            catch (Exception ex)
            {
                // Example: isZagraniczny true and isSEPA false name the failed request
                // "ForeignTransferRequest" in uwagi. With isZagraniczny false the name is
                // "DomesticTransferRequest".
                statusOdpowiedzi.operacjaOK = false;
                statusOdpowiedzi.dataKomunikatu = DateTime.Now;
                statusOdpowiedzi.uwagi = string.Format(CashAndBankResources.cdcBladWysylaniaZadania,
                    (isZagraniczny ? isSEPA ? "SEPA" : "Foreign" : "Domestic") + "TransferRequest",
                    ClientIdentifier);

                string tresc;

                // The singular or plural error text depends only on the payment count, not on the
                // exception.
                if (payments.Count == 1)
                {
                    tresc = string.Format(CashAndBankResources.cdcBladWysylaniaPrzelewuDoBanku, ClientIdentifier);
                }
                else
                {
                    tresc = string.Format(CashAndBankResources.cdcBladWysylaniaPrzelewowDoBanku, ClientIdentifier);
                }

                LogHelper.LogError(logger, log, tresc, null);
            }

            //Aktualizacja odpowiedzi z banku
            log?.OpenLevel(CashAndBankResources.cdcOznaczaniePrzelewowWBazieOptimy);
            // 1-based position of the current RichPayment in PmtInf. ApplyStatusFromDocument uses
            // it to pick a response transaction by position.
            int count = 1;
            foreach (RichPayment rPayment in payments)
            {
                // Each payment starts from a copy of the send outcome. ApplyStatusFromDocument may
                // replace it through ref with the bank's per-transaction status.
                CDCStatusPrzelewu csp = new CDCStatusPrzelewu();
                csp.operacjaOK = statusOdpowiedzi.operacjaOK;
                csp.dataKomunikatu = statusOdpowiedzi.dataKomunikatu;
                csp.uwagi = statusOdpowiedzi.uwagi;

                // A payment carries either one ZdarzenieCDC or a ZdarzenieZbiorcze that covers
                // several events sent as one transfer. Any other object is skipped, but count
                // still advances.
                if (rPayment.zdarzenieZbiorczeLubZdarzenieCDC is ZdarzenieCDC)
                {
                    ZdarzenieCDC zCDC = rPayment.zdarzenieZbiorczeLubZdarzenieCDC as ZdarzenieCDC;
                    zCDC.CDCIdentKomunikatu = id;
                    if (odpowiedzNaPostValidate != null && odpowiedzNaPostValidate.Document != null)
                    {
                        try
                        {
                            // When the response cannot be matched, the error is logged and csp
                            // keeps the copied send outcome.
                            ApplyStatusFromDocument(odpowiedzNaPostValidate.Document, id, zCDC.ExpImpID, count, ref csp);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogError(logger, log, ex.Message, null);
                        }
                    }
                    // Takes the bank's instruction id only when ApplyStatusFromDocument matched a
                    // transaction. Otherwise the value comes from the copy.
                    zCDC.CDCIdentPrzelewuBank = csp.IdentPrzelewuBank;

                    // Each single payment gets its own session. The event is loaded by BZdID,
                    // stamped with the message id and status, saved and then disposed.
                    IAdoSession session = Context.OptimaAccess.CreateSession();
                    OP_KASBOLib.IZdarzenieKB zKB = (OP_KASBOLib.IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + zCDC.BZdID);
                    zKB.CDCIdent = id;
                    zCDC.CDCStatus = csp;
                    zCDC.dataWyslania = csp.dataKomunikatu;
                    // This send path passes false, while QueryPaymentStatus passes true for the
                    // same call.
                    ApplyStatusToEvent(zKB, zCDC, false);
                    zKB.ExpImpID = zCDC.ExpImpID;

                    //Zapis do bazy
                    try
                    {
                        // A failed save is only logged, with a message stating the transfer went
                        // to the bank but is not marked. The loop continues with the next payment.
                        session.Save();
                        log?.Append(EventType.Info, zCDC.opisPrzelewuBiezacego);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogError(logger, log,
                            string.Format(CashAndBankResources.cdcPrzelewWyeksportowanyDoBankuAleNieOznaczonyWOptimie,
                                zCDC.opisPrzelewuBiezacego, ex.Message), null);
                    }
                    (session as IDisposable).Dispose();
                }
                else if (rPayment.zdarzenieZbiorczeLubZdarzenieCDC is ZdarzenieZbiorcze)
                {
                    ZdarzenieZbiorcze zZ = rPayment.zdarzenieZbiorczeLubZdarzenieCDC as ZdarzenieZbiorcze;
                    zZ.zdarzenieCDC.CDCIdentKomunikatu = id;
                    // One session serves all events of the group, and each event is saved inside
                    // the loop as it is updated.
                    IAdoSession session = Context.OptimaAccess.CreateSession();

                    log?.OpenLevel(string.Format(zZ.opisPrzelewuZbiorczego));
                    // Every event in the group is matched with the group's ExpImpID and the same
                    // count. All events therefore receive the same status object and ExpImpID.
                    foreach (int BZdID in zZ.BZdIDs)
                    {
                        if (odpowiedzNaPostValidate != null && odpowiedzNaPostValidate.Document != null)
                        {
                            try
                            {
                                ApplyStatusFromDocument(odpowiedzNaPostValidate.Document, id, zZ.zdarzenieCDC.ExpImpID, count, ref csp);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogError(logger, log, ex.Message, null);
                            }
                        }
                        // Each grouped event is loaded by its own BZdID, not by the group's.
                        OP_KASBOLib.IZdarzenieKB zKB = (OP_KASBOLib.IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + BZdID);
                        zZ.zdarzenieCDC.CDCStatus = csp;
                        zZ.zdarzenieCDC.dataWyslania = csp.dataKomunikatu;
                        ApplyStatusToEvent(zKB, zZ.zdarzenieCDC, false);
                        zKB.ExpImpID = zZ.zdarzenieCDC.ExpImpID;
                        try
                        {
                            session.Save();
                            log?.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzelewNr, zKB.NumerOpis));
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogError(logger, log,
                                string.Format(CashAndBankResources.cdcBladAktualizacjiStatusuCDCIStanuPlatnosci,
                                    zKB.NumerOpis, ex.Message), null);
                        }
                    }
                    (session as IDisposable).Dispose();
                    log?.CloseLevel();
                }

                // Advances once per RichPayment, not once per grouped event, so it stays aligned
                // with the PmtInf positions.
                count++;
            }

            log?.CloseLevel();
        }

        /// <summary>
        /// Builds the message header. A null or empty id falls back to a new one. NbOfTxs is the
        /// payment count as text, so 3 gives "3". The initiating party is the company name with
        /// diacritics removed and then trimmed, with the flag true for domestic requests.
        /// </summary>
        private CDC.GroupHeader32 BuildGroupHeader(string h_messageID, int licz, bool isForeign)
        {
            CDC.GroupHeader32 groupHeader = new CDC.GroupHeader32();
            groupHeader.MsgId = string.IsNullOrEmpty(h_messageID) ? NewMessageId() : h_messageID;
            groupHeader.CreDtTm = DateTime.Now;
            groupHeader.NbOfTxs = Convert.ToString(licz);
            groupHeader.InitgPty = new CDC.PartyIdentification324();
            groupHeader.InitgPty.Nm = NormString(Optima.Common.Helpers.StringExtensions.RemoveDiacritics(nazwaFirmy, !isForeign));
            return groupHeader;
        }

        /// <summary>
        /// Throws unless the response's OrgnlMsgId equals the id that was sent. It then walks every
        /// transaction across all payment-information blocks, numbering them from 1 with count2. An
        /// exact OrgnlEndToEndId match wins and ends the scan. A "not provided" id at position
        /// count is accepted but the scan goes on, so a later exact match still overrides it.
        /// Throws when neither kind of match is found.
        /// </summary>
        private void ApplyStatusFromDocument(CDC.Document13 odpowiedzPrzelewu_Document,
            string h_messageID,
            string expImpID,
            int count,
            ref CDCStatusPrzelewu odpowiedzNaPostValidate)
        {
            if (odpowiedzPrzelewu_Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId != h_messageID)
                throw new Exception(string.Format(CashAndBankResources.cdcWysylaniePrzelewowNiezgodnyMsgIdOdpowiedzi,
                    odpowiedzPrzelewu_Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId, h_messageID));

            bool found = false;
            bool znaleziono = false;
            bool pomimoB = false;
            int count2 = 0;
            foreach (CDC.OriginalPaymentInformation1 oPayInfAndStatus in odpowiedzPrzelewu_Document.CstmrPmtStsRpt.OrgnlPmtInfAndSts)
            {
                foreach (CDC.PaymentTransactionInformation25 tPayInfAndStatus in oPayInfAndStatus.TxInfAndSts)
                {
                    // count2 runs across blocks. Example: two blocks with two transactions each
                    // number 1 to 4, so count 3 is the first transaction of the second block.
                    count2++;
                    if (tPayInfAndStatus.OrgnlEndToEndId == expImpID)
                    {
                        znaleziono = true;
                    }
                    else if (tPayInfAndStatus.OrgnlEndToEndId == "not provided" && count2 == count)
                    {
                        pomimoB = true;
                    }
                    else
                        continue;
                    if (znaleziono || pomimoB)
                    {
                        found = true;
                        // The new status replaces the caller's object and keeps only operacjaOK
                        // from it.
                        CDCStatusPrzelewu statusOdpowiedzi = new CDCStatusPrzelewu();
                        statusOdpowiedzi.operacjaOK = odpowiedzNaPostValidate.operacjaOK;
                        statusOdpowiedzi.IdentKomunikatu = h_messageID;
                        statusOdpowiedzi.kodKomunikatu = tPayInfAndStatus.TxSts;
                        // The message text is the first AddtlInf when present, otherwise the
                        // reason Item, otherwise text computed from the status code and
                        // cdcVariant.
                        if (tPayInfAndStatus.StsRsnInf != null && tPayInfAndStatus.StsRsnInf.Length > 0 && tPayInfAndStatus.StsRsnInf[0].AddtlInf != null && tPayInfAndStatus.StsRsnInf[0].AddtlInf.Length > 0)
                        {
                            statusOdpowiedzi.tekstKomunikatu = tPayInfAndStatus.StsRsnInf[0].AddtlInf[0];
                        }
                        else if (tPayInfAndStatus.StsRsnInf != null && tPayInfAndStatus.StsRsnInf.Length > 0 && tPayInfAndStatus.StsRsnInf[0].Rsn != null && tPayInfAndStatus.StsRsnInf[0].Rsn.Item != null)
                        {
                            statusOdpowiedzi.tekstKomunikatu = tPayInfAndStatus.StsRsnInf[0].Rsn.Item;
                        }
                        else
                            statusOdpowiedzi.tekstKomunikatu = statusOdpowiedzi.ObliczTekstKomunikatu(cdcVariant);
                        // The date comes from the response header, not the local clock.
                        statusOdpowiedzi.dataKomunikatu = odpowiedzPrzelewu_Document.CstmrPmtStsRpt.GrpHdr.CreDtTm;
                        statusOdpowiedzi.IdentPrzelewuOptima = expImpID;
                        statusOdpowiedzi.IdentPrzelewuBank = tPayInfAndStatus.OrgnlInstrId;
                        odpowiedzNaPostValidate = statusOdpowiedzi;
                    }

                    // Only an exact match stops the scan. A positional "not provided" match leaves
                    // it running.
                    if (znaleziono)
                        break;
                }
                if (znaleziono)
                    break;
            }
            if (found == false)
                throw new Exception(string.Format(CashAndBankResources.cdcWysylaniePrzelewowNieZnalezionoPrzelewuOIdentyfikatorze, expImpID));
        }        

        /// <summary>
        /// Null or empty input is returned unchanged, and any other value is trimmed.
        /// </summary>
        public string NormString(string _val)
        {
            if (string.IsNullOrEmpty(_val))
                return _val;
            else
                return _val.Trim();
        }

        /// <summary>
        /// Builds party identification from one of four SEPA info records chosen by section number
        /// 1 to 4. Any other number, or a missing record, returns null. OsobaTyp 2 builds a person
        /// identification, and every other type builds an organisation identification.
        /// </summary>
        public CDC.Party6Choice3 BZdCDCSEPAInfo2XmlTag(ZdarzenieCDC _zdarzenieCDC_, int _nrSekcji, 
            bool _sepa, bool _XMLMode)
        {
            CDC.Party6Choice3 party = null;
            OP_KASBOLib.IBZdCDCSEPAInfo SEPAInfo = null;

            if (_nrSekcji == 1)
            {
                SEPAInfo = _zdarzenieCDC_.CDCSEPAInfoZlec;
            }
            else if (_nrSekcji == 2)
            {
                SEPAInfo = _zdarzenieCDC_.CDCSEPAInfoPierwZlec;
            }
            else if (_nrSekcji == 3)
            {
                SEPAInfo = _zdarzenieCDC_.CDCSEPAInfoKontr;
            }
            else if (_nrSekcji == 4)
            {
                SEPAInfo = _zdarzenieCDC_.CDCSEPAInfoFinalOdb;
            }

            if (SEPAInfo == null)
                return null;

            bool rowBylObcyDlaBanku;
            // True only when the event has a currency that differs from the system currency. A
            // null currency gives false.
            rowBylObcyDlaBanku = (_zdarzenieCDC_.Waluta != null
                ? _zdarzenieCDC_.Waluta != Context.OptimaAccess.SystemCurrencySymbol
                : false);

            bool osobaFizyczna = (SEPAInfo.OsobaTyp == 2);

            party = new CDC.Party6Choice3();
            //Osoba fizyczna
            if (osobaFizyczna)
            {
                CDC.PersonIdentification53 person = new CDC.PersonIdentification53();

                // The birth block is created if any of date, country, province or city is present,
                // and the date is then required. Example: a city with a DataUr in year 1899 or
                // earlier throws instead of sending a place without a date.
                if (SEPAInfo.DataUr.Year > 1899 ||
                    !string.IsNullOrEmpty(SEPAInfo.Kraj) ||
                    !string.IsNullOrEmpty(SEPAInfo.Wojew) ||
                    !string.IsNullOrEmpty(SEPAInfo.Miasto))
                {
                    person.DtAndPlcOfBirth = new CDC.DateAndPlaceOfBirth3();
                    if (SEPAInfo.DataUr.Year > 1899)
                    {
                        person.DtAndPlcOfBirth.BirthDt = SEPAInfo.DataUr;
                    }
                    else
                    {
                        throw new Exception(CashAndBankResources.cdcBladWysylaniaPrzelewuBrakDatyUrOsFiz);
                    }
                    // The place fields pass false to RemoveDiacritics, then NormString trims them.
                    // Empty values pass through unchanged.
                    person.DtAndPlcOfBirth.CtryOfBirth = NormString(Optima.Common.Helpers.StringExtensions.RemoveDiacritics(SEPAInfo.Kraj, false));
                    person.DtAndPlcOfBirth.PrvcOfBirth = NormString(Optima.Common.Helpers.StringExtensions.RemoveDiacritics(SEPAInfo.Wojew, false));
                    person.DtAndPlcOfBirth.CityOfBirth = NormString(Optima.Common.Helpers.StringExtensions.RemoveDiacritics(SEPAInfo.Miasto, false));
                }

                // Othr always holds exactly one element here. Id, scheme and issuer are filled
                // only from non-empty values.
                if (!string.IsNullOrEmpty(SEPAInfo.Ident) ||
                    !string.IsNullOrEmpty(SEPAInfo.IdentTyp) ||
                    !string.IsNullOrEmpty(SEPAInfo.IdentWyst))
                {
                    person.Othr = new CDC.GenericPersonIdentification13[1];
                    CDC.GenericPersonIdentification13 genericPerson = new CDC.GenericPersonIdentification13();
                    if (!string.IsNullOrEmpty(SEPAInfo.Ident))
                    {
                        genericPerson.Id = NormString(SEPAInfo.Ident);
                    }
                    // Issr is set on genericPerson only inside this block, so an issuer alone
                    // still creates an empty-scheme SchmeNm.
                    if (!string.IsNullOrEmpty(SEPAInfo.IdentTyp) ||
                        !string.IsNullOrEmpty(SEPAInfo.IdentWyst))
                    {
                        genericPerson.SchmeNm = new CDC.PersonIdentificationSchemeName1Choice3();
                        if (!string.IsNullOrEmpty(SEPAInfo.IdentTyp))
                        {
                            genericPerson.SchmeNm.Item = NormString(SEPAInfo.IdentTyp);
                        }
                        if (!string.IsNullOrEmpty(SEPAInfo.IdentWyst))
                        {
                            genericPerson.Issr = NormString(SEPAInfo.IdentWyst);
                        }
                    }
                    person.Othr[0] = genericPerson;
                }

                party.Item = person;
            }
            //Osoba prawna
            else
            {
                // BICOrBEI is optional. The single Othr entry, its Cd scheme and the issuer are
                // always created, and null or empty source values are copied unchanged.
                CDC.OrganisationIdentification43 orgIdent = new CDC.OrganisationIdentification43();
                if (!string.IsNullOrEmpty(SEPAInfo.BICBEI))
                {
                    orgIdent.BICOrBEI = NormString(SEPAInfo.BICBEI);
                }
                orgIdent.Othr = new CDC.GenericOrganisationIdentification13[1];
                CDC.GenericOrganisationIdentification13 genericOrg = new CDC.GenericOrganisationIdentification13();

                genericOrg.Id = NormString(SEPAInfo.Ident);
                genericOrg.SchmeNm = new CDC.OrganisationIdentificationSchemeName1Choice3();
                genericOrg.SchmeNm.ItemElementName = CDC.ItemChoiceType46.Cd;

                genericOrg.SchmeNm.ItemElementName = CDC.ItemChoiceType46.Cd;

                genericOrg.SchmeNm.Item = NormString(SEPAInfo.IdentTyp);

                genericOrg.Issr = NormString(SEPAInfo.IdentWyst);

                orgIdent.Othr[0] = genericOrg;
                party.Item = orgIdent;
            }

            return party;
        }

        /// <summary>
        /// Maps the three known fee-bearer choices to their codes. Any other enum value falls to
        /// SLEV.
        /// </summary>
        public CDC.ChargeBearerType1Code2 CDCSymbolOplatyPonosi(Optima.Common.Enums.CDCOplatyPonosi _oplatyPonosi)
        {
            switch (_oplatyPonosi)
            {
                case Optima.Common.Enums.CDCOplatyPonosi.Dluznik: return CDC.ChargeBearerType1Code2.DEBT;
                case Optima.Common.Enums.CDCOplatyPonosi.Wierzyciel: return CDC.ChargeBearerType1Code2.CRED;
                case Optima.Common.Enums.CDCOplatyPonosi.KazdyPonosiCzesc: return CDC.ChargeBearerType1Code2.SHAR;
                default: return CDC.ChargeBearerType1Code2.SLEV;
            }
        }

        /// <summary>
        /// Stores the certificate handlers and log in fields for the later calls. The batch list is
        /// read once before the loop, so UpdateBatchPayments replacing actSqlFilter does not change
        /// which batches are visited.
        /// </summary>
        public void AktualizujStanPaczekPrzelewow(CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler,
            SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler, Optima.Common.Logic.Log.ILog _log)
        {
            certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;
            this.log = _log;

            List<int> batchIdentifiers = BnkServicesCommonTools.GetBatchIdentifiers(actRSZaznaczenia, actSqlFilter, Context, false);
            if (batchIdentifiers == null || batchIdentifiers.Count == 0)
            {
                this.log?.Append(EventType.Warning, CashAndBankResources.brakPaczkiDoAktualizacjiStatusu);
                return;
            }

            foreach (int batchIdentifier in batchIdentifiers)
            {
                // One row per batch gives its name, status and element count. Both placeholders
                // receive the same batch id.
                var miscsqlresult = Context.Data.SqlUtils.GetSqlDataTable(string.Format(@"
SELECT  PcPN_Nazwa
       ,PcPN_Status
       ,count = (SELECT COUNT(*) FROM cdn.PaczkiPrzelewowElem WHERE PcPE_PcPNID = {0})
FROM    cdn.PaczkiPrzelewowNag
WHERE   PcPN_PcPNID = {1}", batchIdentifier, batchIdentifier), false).Rows[0];

                string batchName = Convert.ToString(miscsqlresult["PcPN_Nazwa"]);
                int batchStatus = Convert.ToInt32(miscsqlresult["PcPN_Status"]);
                int batchItemsCount = Convert.ToInt32(miscsqlresult["count"]);

                this.log?.OpenLevel(string.Format(CashAndBankResources.paczkaONazwie, batchName));

                // The finally block closes the batch's log level even when the update throws. The
                // exception still propagates and ends the remaining batches.
                try
                {
                    UpdateBatchPayments(batchIdentifier, batchStatus, batchItemsCount, _log);
                }
                finally
                {
                    this.log?.CloseLevel();
                }
            }
        }

        /// <summary>
        /// Same as one pass of the batch loop, but takes the id, status and element count from the
        /// given batch object.
        /// </summary>
        public void AktualizujStanPrzelewowPaczkiPrzelewow(PaczkaPrzelewow _paczkaPrzelewow, CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler,
            SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler, Optima.Common.Logic.Log.ILog _log)
        {
            certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;
            UpdateBatchPayments(_paczkaPrzelewow.ID, _paczkaPrzelewow.Status, _paczkaPrzelewow.Elementy.Count, _log);
        }

        /// <summary>
        /// Proceeds only for batch status 2 and a non-zero element count, and logs a warning
        /// otherwise. It then clears actRSZaznaczenia and sets actSqlFilter to this batch's
        /// payments. These fields stay changed after the call.
        /// </summary>
        private void UpdateBatchPayments(int batchIdentifier, int batchStatus, int batchItemsCount, Optima.Common.Logic.Log.ILog _log)
        {
            this.log = _log;

            if (batchStatus != 2)
            {
                this.log?.Append(EventType.Warning, CashAndBankResources.NieMoznaPobracStatusuPaczkiPrzelewow_PaczkaNieWyslana);
                return;
            }

            if (batchItemsCount == 0)
            {
                this.log?.Append(EventType.Warning, CashAndBankResources.paczkaNieZawieraPrzelewow);
                return;
            }

            actRSZaznaczenia = null;
            actSqlFilter = BnkServicesCommonTools.PobierzFiltrPrzelewowPaczki(batchIdentifier);
            AktualizujStanPrzelewow(certificateWithBodyAndThumbprintHandler, selectCertificateHandler, _log);
        }

        /// <summary>
        /// Marks the action as a status check and resets the error list. It then loads the payments
        /// to check; null returns silently, and zero rows logs an info message.
        /// </summary>
        public void AktualizujStanPrzelewow(CheckOrSelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyAndThumbprintHandler,
            SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyHandler, Optima.Common.Logic.Log.ILog _log)
        {
            certificateWithBodyAndThumbprintHandler = selectCertificateWithTitleAndBodyAndThumbprintHandler;
            selectCertificateHandler = selectCertificateWithTitleAndBodyHandler;

            this.cdcTypAkcji = CDCTypAkcji.Stan;
            this.log = _log;

            this.cdcErrors = new List<global::CDCService.CDCError>();
            DataTable przelewyDoAktualizacji = BnkServicesCommonTools.WczytajPrzelewyDoPobraniaStatusow(actRSZaznaczenia, actSqlFilter, Context, this.log);
            if (przelewyDoAktualizacji == null)
                return;
            string tekst = string.Empty;
            int licznik = przelewyDoAktualizacji.Rows.Count;
            if (licznik == 0)
            {
                this.log?.Append(EventType.Info, CashAndBankResources.cdcBrakPrzelewowDoAktualizacji);
                return;
            }
            this.log?.OpenLevel(CashAndBankResources.cdcAktualizacjaStanuPrzelewow);

            // The cache is rebuilt on each run. One status report fetched for a message can then
            // serve every payment of that message in this run.
            paymentStatuses = new Dictionary<string, CDCStatusPrzelewu>();

            // The index is advanced inside the try, so the continue below still moves on. The
            // finally disposes each row's session.
            int i = -1;
            while (true)
            {
                IAdoSession session = null;
                try
                {
                    i++;
                    if (i >= licznik)
                        break;

                    DataRow row = przelewyDoAktualizacji.Rows[i];

                    int bzdID = Convert.ToInt32(row["BZd_BZdID"]);
                    int batchId = Convert.ToInt32(row["PcPN_PcPNID"]);
                    string batchIdentifier = Convert.ToString(row["PcPN_BnkIdentyfikator"]);
                    string paczkaNazwa = Convert.ToString(row["PcPN_Nazwa"]);

                    session = Context.OptimaAccess.CreateSession();
                    OP_KASBOLib.IZdarzenieKB element = (OP_KASBOLib.IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + bzdID);

                    if (!(string.IsNullOrEmpty(element.NumerOpis)))
                    {
                        tekst = string.Format(CashAndBankResources.cdcPrzelewNrBra, element.NumerOpis);
                    }
                    else
                    {
                        tekst = CashAndBankResources.cdcPrzelew;
                    }


                    bool zdarzenieZedytowane = false;
                    bool usunZPaczki = false;

                    CDCStatusPrzelewu odpowiedz = null;

                    try
                    {
                        // A payment with no stored CDCIdent was never sent, so it is skipped with
                        // a warning. This continue also skips the StopRequested check for that
                        // row.
                        if (string.IsNullOrEmpty(element.CDCIdent))
                        {
                            this.log?.Append(EventType.Warning, string.Format(CashAndBankResources.cdcBladAktualizacjiStanuPrzelewu_NieWyslanyDoSystemuBankowego, tekst));
                            continue;
                        }

                        // Returns null when no report was obtained. An exception leaves
                        // zdarzenieZedytowane false.
                        odpowiedz = QueryPaymentStatus(element, out usunZPaczki);
                        zdarzenieZedytowane = odpowiedz != null;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            LogCDCError(ex, string.Format(CashAndBankResources.cdcStanPrzelewuNieZostalZaktualizowany, tekst));
                            session.Save();//Zapisanie informacji o błędzie w danych wymiany
                        }
                        catch (Exception ex2)
                        {
                            LogCDCError(ex2, string.Format(CashAndBankResources.cdcStanPrzelewuNieZostalZaktualizowany, tekst));
                        }
                    }

                    // A payment that yields no status, whether null or after an error, ends the
                    // whole loop. Later rows are not processed in this run.
                    if (!zdarzenieZedytowane)
                    {
                        break;
                    }

                    this.log?.Append(EventType.Info, tekst + (odpowiedz != null ? " - " + odpowiedz.tekstKomunikatu : string.Empty));

                    try
                    {
                        // Persists the status that QueryPaymentStatus applied to element. Removal
                        // from the batch runs only after a successful save and only for final
                        // codes.
                        session.Save();

                        if (usunZPaczki)
                        {
                            BnkServicesCommonTools.RemovePaymentFromBatch(batchId, batchIdentifier, bzdID, tekst, this.Context, this.log, logger);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogCDCError(ex, string.Format(CashAndBankResources.cdcStanPrzelewuNieZostalZaktualizowany, tekst));
                    }

                }
                catch (Exception ex)
                {
                    LogCDCError(ex, string.Format(CashAndBankResources.cdcStanPrzelewuNieZostalZaktualizowany, tekst));
                }
                finally
                {
                    (session as IDisposable).DisposeIfNotNull();
                }

                // A stop request from the log is honoured only between rows.
                if (log != null && log.StopRequested)
                    break;
            }
            this.log?.CloseLevel();
        }

        /// <summary>
        /// Rebuilds a ZdarzenieCDC from the stored event's message id, bank transfer id and
        /// ExpImpID, then asks for its status. When the report is obtained, the finally block
        /// applies it to element, which the caller then saves, and sets usunZPaczki from the status
        /// code.
        /// </summary>
        private CDCStatusPrzelewu QueryPaymentStatus(OP_KASBOLib.IZdarzenieKB element, out bool usunZPaczki)
        {
            usunZPaczki = false;
            ZdarzenieCDC zCDC = new ZdarzenieCDC();
            zCDC.CDCIdentKomunikatu = element.CDCIdent;
            zCDC.CDCIdentPrzelewuBank = element.CDCIdentPrzelewuBank;
            zCDC.ExpImpID = element.ExpImpID;
            CDCStatusPrzelewu csp = null;
            actRachunek = element.Rachunek;

            OP_KASBOLib.IBnkFormatWym bankFormat = null;
            IAdoSession session;
            bool udaloSieSprawdzicStan = false;
            try
            {
                session = this.Context.OptimaAccess.CreateSession();
                if (element.Rachunek.Bank != null)
                    bankFormat = (OP_KASBOLib.IBnkFormatWym)session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + element.Rachunek.Bank.Format);
                // For bank formats whose CDCWariant is 1, requests are spaced at least
                // requestDelaySeconds apart.
                if (bankFormat != null && bankFormat.CDCWariant == 1)
                {
                    if (hasSentRequest)
                    {
                        TimeSpan sinceLastRequest = (DateTime.Now - this.lastRequestTime);
                        if (sinceLastRequest.TotalSeconds < this.requestDelaySeconds)
                        {
                            // Example: a delay of 5 s with 2.4 s elapsed rounds to 2, so the
                            // thread sleeps 3 s.
                            int waitSeconds = (this.requestDelaySeconds - Convert.ToInt32(sinceLastRequest.TotalSeconds));
                            System.Threading.Thread.Sleep(1000 * (waitSeconds));
                        }
                    }
                    hasSentRequest = true;
                    lastRequestTime = DateTime.Now;
                }
                OP_KASBOLib.IBnkFormatWym onyTu = (OP_KASBOLib.IBnkFormatWym)session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + element.Rachunek.Bank.Format);
                // The value set here is read by ApplyStatusReport and ObliczTekstKomunikatu for
                // the rest of this payment's processing.
                this.cdcVariant = (CDCWariant)onyTu.CDCWariant;

                udaloSieSprawdzicStan = this.FetchPaymentStatusReport(zCDC.CDCIdentKomunikatu, zCDC.CDCIdentPrzelewuBank, bankFormat, out csp);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs only when a status was obtained, including a cache hit. A cache hit
                // therefore also resets the throttle time.
                if (udaloSieSprawdzicStan)
                {
                    if (bankFormat != null && bankFormat.CDCWariant == 1)
                    {
                        hasSentRequest = true;
                        lastRequestTime = DateTime.Now;
                    }

                    zCDC.CDCStatus = csp;
                    ApplyStatusToEvent(element, zCDC, true);
                    // True for ACSC or RCVD, the two codes for which CzyPozostawicWPaczce returns
                    // false.
                    usunZPaczki = !CzyPozostawicWPaczce(csp.kodKomunikatu);
                }
            }
            (session as IDisposable).Dispose();
            return udaloSieSprawdzicStan ? csp : null;
        }

        /// <summary>
        /// Keeps the payment in its batch for every status code except ACSC and RCVD, so PDNG and
        /// rejections stay.
        /// </summary>
        private bool CzyPozostawicWPaczce(CDC.TransactionIndividualStatus3Code kodKomunikatu)
        {
            return (kodKomunikatu != CDC.TransactionIndividualStatus3Code.ACSC && kodKomunikatu != CDC.TransactionIndividualStatus3Code.RCVD);
        }

        /// <summary>
        /// Returns the cached status when the message-transaction key is present, without calling
        /// the bank. Otherwise it requests a report for the whole original message and returns
        /// false when the response is null. Exceptions are rethrown to QueryPaymentStatus.
        /// </summary>
        private bool FetchPaymentStatusReport(string messageIdentifier, string transactionIdentifier, OP_KASBOLib.IBnkFormatWym bankFormat, out CDCStatusPrzelewu status)
        {
            status = new CDCStatusPrzelewu();
            string key = this.BuildStatusKey(messageIdentifier, transactionIdentifier);
            if (!this.paymentStatuses.ContainsKey(key) || !this.paymentStatuses.TryGetValue(key, out status))
            {
                try
                {
                    CDC.GetPaymentStatusReportRequestType requestType = new CDC.GetPaymentStatusReportRequestType();
                    CDC.Document12 document = new CDC.Document12();
                    document.GetPayStsRpt = new CDC.GetPaymentStatusReport();
                    document.GetPayStsRpt.GrpHdr = new CDC.GrpHeader();
                    document.GetPayStsRpt.GrpHdr.MsgId = new CDC.MessageId();
                    // The query gets its own fresh MsgId. The original message is referenced
                    // through OrgnlMsgId.
                    document.GetPayStsRpt.GrpHdr.MsgId.Id = this.NewMessageId();
                    document.GetPayStsRpt.GrpHdr.CreDtTm = DateTime.Now;
                    document.GetPayStsRpt.OrgnlGrpInfAndSts = new CDC.OriginalGrpInfoAndStatus();
                    document.GetPayStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId = messageIdentifier;
                    requestType.Document = document;
                    CDC.GetPaymentStatusReportResponseType odpowiedzNaGetStatus = this.GetPaymentStatusReport(requestType, bankFormat);

                    if (odpowiedzNaGetStatus == null)
                        return false;

                    // Fills the cache for every transaction in the response and puts the requested
                    // one into status.
                    this.ApplyStatusReport(odpowiedzNaGetStatus.Document, messageIdentifier, transactionIdentifier, ref status);
                    status.uwagi = "GetPaymentStatusReportRequest";
                }
                catch (Exception ex)
                {
                    status.operacjaOK = false;
                    status.uwagi = string.Format(CashAndBankResources.cdcBladWysylaniaZadania, "GetPaymentStatusReportRequest", this.ClientIdentifier);
                    throw ex;
                }
            }
            return true;
        }

        /// <summary>
        /// Caches every transaction of the report under message id plus OrgnlInstrId, and the first
        /// entry wins for duplicate keys. It then looks up the requested transaction. Example:
        /// message M with T1 and T2 caches "M-T1" and "M-T2", so the second payment of M in the
        /// same run is a cache hit.
        /// </summary>
        private void ApplyStatusReport(CDC.Document13 odpowiedzPrzelewu_Document, string messageID, string transactionIdentifier, ref CDCStatusPrzelewu status)
        {
            foreach (CDC.OriginalPaymentInformation1 oPayInfAndStatus in odpowiedzPrzelewu_Document.CstmrPmtStsRpt.OrgnlPmtInfAndSts)
            {
                // A block without transactions gives the BOZ variant an uncached PDNG status dated
                // now and returns at once. Other variants throw.
                if (oPayInfAndStatus.TxInfAndSts == null)
                {
                    if (this.cdcVariant == CDCWariant.BOZ)
                    {
                        status.operacjaOK = true;
                        status.IdentKomunikatu = messageID;
                        status.IdentPrzelewuBank = transactionIdentifier;
                        status.kodKomunikatu = CDC.TransactionIndividualStatus3Code.PDNG;
                        status.tekstKomunikatu = status.ObliczTekstKomunikatu(cdcVariant);
                        status.dataKomunikatu = DateTime.Now;
                        return;
                    }
                    else
                        throw new Exception(string.Format(CashAndBankResources.cdcPobieranieStatusuPrzelewowBrakPrzelewuODanymIDBrakTagu, transactionIdentifier));
                }
                foreach (CDC.PaymentTransactionInformation25 tPayInfAndStatus in oPayInfAndStatus.TxInfAndSts)
                {
                    CDCStatusPrzelewu statusOdpowiedzi = new CDCStatusPrzelewu();
                    statusOdpowiedzi.operacjaOK = true;
                    statusOdpowiedzi.IdentKomunikatu = messageID;
                    statusOdpowiedzi.IdentPrzelewuBank = string.Empty;
                    statusOdpowiedzi.kodKomunikatu = tPayInfAndStatus.TxSts;
                    if (tPayInfAndStatus.StsRsnInf != null && tPayInfAndStatus.StsRsnInf.Length > 0 && tPayInfAndStatus.StsRsnInf[0].AddtlInf != null && tPayInfAndStatus.StsRsnInf[0].AddtlInf.Length > 0)
                    {
                        statusOdpowiedzi.tekstKomunikatu = tPayInfAndStatus.StsRsnInf[0].AddtlInf[0];
                    }
                    else if (tPayInfAndStatus.StsRsnInf != null && tPayInfAndStatus.StsRsnInf.Length > 0 && tPayInfAndStatus.StsRsnInf[0].Rsn != null && tPayInfAndStatus.StsRsnInf[0].Rsn.Item != null)
                    {
                        statusOdpowiedzi.tekstKomunikatu = tPayInfAndStatus.StsRsnInf[0].Rsn.Item;
                    }
                    else
                        statusOdpowiedzi.tekstKomunikatu = statusOdpowiedzi.ObliczTekstKomunikatu(cdcVariant);
                    statusOdpowiedzi.dataKomunikatu = odpowiedzPrzelewu_Document.CstmrPmtStsRpt.GrpHdr.CreDtTm;
                    // The key below uses the bank's instruction id, so a later lookup must pass
                    // the same CDCIdentPrzelewuBank the event stored.
                    statusOdpowiedzi.IdentPrzelewuBank = tPayInfAndStatus.OrgnlInstrId;
                    statusOdpowiedzi.IdentPrzelewuOptima = tPayInfAndStatus.OrgnlEndToEndId;
                    string key = this.BuildStatusKey(messageID, tPayInfAndStatus.OrgnlInstrId);
                    if (!this.paymentStatuses.ContainsKey(key))
                    {
                        this.paymentStatuses.Add(key, statusOdpowiedzi);
                    }
                }
            }
            // A requested transaction missing from the report also becomes PDNG for BOZ. Other
            // variants throw.
            if (!this.TryGetCachedStatus(this.BuildStatusKey(messageID, transactionIdentifier), ref status))
            {
                if (this.cdcVariant == CDCWariant.BOZ)
                {
                    status.operacjaOK = true;
                    status.IdentKomunikatu = messageID;
                    status.IdentPrzelewuBank = transactionIdentifier;
                    status.kodKomunikatu = CDC.TransactionIndividualStatus3Code.PDNG;
                    status.tekstKomunikatu = status.ObliczTekstKomunikatu(cdcVariant);
                    status.dataKomunikatu = DateTime.Now;
                    return;
                }
                else
                    throw new Exception(string.Format(CashAndBankResources.cdcPobieranieStatusuPrzelewowBrakPrzelewuODanymIDBrakTagu, transactionIdentifier));
            }
            return;
        }

        /// <summary>The status cached under the key (by ApplyStatusReport); false when none is.</summary>
        private bool TryGetCachedStatus(string key, ref CDCStatusPrzelewu status)
        {
            if (!this.paymentStatuses.TryGetValue(key, out CDCStatusPrzelewu cached))
                return false;
            // The caller's variable now refers to the cached instance, so later edits such as
            // uwagi also change the cached entry.
            status = cached;
            return true;
        }

        /// <summary>
        /// Example: message "M1" and id "T7" give "M1-T7". A null id gives "M1-".
        /// </summary>
        private string BuildStatusKey(string h_messageID, string Id)
        {
            return string.Format("{0}-{1}", h_messageID, Id);
        }
    }
}
