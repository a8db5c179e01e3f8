/*
 * Part of CDCService that talks to the bank web service. It builds Operation objects for transfers
 * and for status, statement, account report and balance queries, and sends them either directly
 * or, for terminal-server clients, through XML files run on the remote workstation via RDPFile.
 * Transport and signing certificate thumbprints are kept in fields, chosen on first need through
 * handlers and reused by later calls. Errors the service reports, or that TranslateException
 * collects, land in cdcErrors, which BuildErrorText reads and LogBankErrors empties.
 */
using System;
using System.ServiceModel;
using CDNBase;
using System.Collections.Generic;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using Optima.Common.Enums;
using System.Xml.Serialization;
using CDNHeal;
using OP_KASBOLib;
using System.Xml;
using System.IO;
using RDPFile = RDPFileLib.RDPFile;
using CDCService.CDC;
using Optima.Common.Exceptions;
using CDNTools;
using System.Linq;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{    
    public partial class CDCService
    {
        /// <summary>
        /// Copies the party identification of a payment into the caller's info record through ref.
        /// Only the first Othr entry is read, and IdentTyp and IdentWyst are filled only when that
        /// entry has SchmeNm. A null identification leaves info untouched.
        /// </summary>
        private void FillPartyData(PartyIdentification32 identification, ref BZpCDCSEPAInfoStruct info)
        {
            try
            {
                int pCzyPersonI_1_Org = 0;

                if (identification == null)
                    return;

                Party6Choice party = identification.Id;
                if (party != null && party.Item != null)
                {
                    // Any non-null Id item starts as 2, the person value, and only the two
                    // organisation types change it to 1, so an item of another type is also
                    // reported as 2 with jest set.
                    pCzyPersonI_1_Org = 2;
                    if (party.Item is PersonIdentification53)
                    {
                        PersonIdentification53 partyPerson = (party.Item as PersonIdentification53);

                        if (partyPerson.DtAndPlcOfBirth != null)
                        {
                            info.DataUr = partyPerson.DtAndPlcOfBirth.BirthDt;
                            info.Kraj = partyPerson.DtAndPlcOfBirth.CtryOfBirth;
                            info.Wojew = partyPerson.DtAndPlcOfBirth.PrvcOfBirth;
                            info.Miasto = partyPerson.DtAndPlcOfBirth.CityOfBirth;
                        }

                        if (partyPerson.Othr != null && partyPerson.Othr[0] != null)
                        {
                            info.Ident = partyPerson.Othr[0].Id;

                            if (partyPerson.Othr[0].SchmeNm != null)
                            {
                                info.IdentTyp = partyPerson.Othr[0].SchmeNm.Item;

                                info.IdentWyst = partyPerson.Othr[0].Issr;
                            }
                        }
                    }
                    else if (party.Item is PersonIdentification5)
                    {
                        pCzyPersonI_1_Org = 2;
                        PersonIdentification5 partyPerson = (party.Item as PersonIdentification5);

                        if (partyPerson.DtAndPlcOfBirth != null)
                        {
                            info.DataUr = partyPerson.DtAndPlcOfBirth.BirthDt;
                            info.Kraj = partyPerson.DtAndPlcOfBirth.CtryOfBirth;
                            info.Wojew = partyPerson.DtAndPlcOfBirth.PrvcOfBirth;
                            info.Miasto = partyPerson.DtAndPlcOfBirth.CityOfBirth;
                        }

                        if (partyPerson.Othr != null && partyPerson.Othr[0] != null)
                        {
                            info.Ident = partyPerson.Othr[0].Id;

                            if (partyPerson.Othr[0].SchmeNm != null)
                            {
                                info.IdentTyp = partyPerson.Othr[0].SchmeNm.Item;

                                info.IdentWyst = partyPerson.Othr[0].Issr;
                            }
                        }
                    }
                    else if (party.Item is OrganisationIdentification41)
                    {
                        pCzyPersonI_1_Org = 1;
                        OrganisationIdentification41 partyOrg = (party.Item as OrganisationIdentification41);

                        if (!string.IsNullOrEmpty(partyOrg.BICOrBEI))
                        {
                            info.BICBEI = partyOrg.BICOrBEI;
                        }

                        if (partyOrg.Othr != null && partyOrg.Othr[0] != null)
                        {
                            info.Ident = partyOrg.Othr[0].Id;

                            if (partyOrg.Othr[0].SchmeNm != null)
                            {
                                info.IdentTyp = partyOrg.Othr[0].SchmeNm.Item;

                                info.IdentWyst = partyOrg.Othr[0].Issr;
                            }
                        }
                    }
                    else if (party.Item is OrganisationIdentification4)
                    {
                        pCzyPersonI_1_Org = 1;
                        OrganisationIdentification4 partyOrg = (party.Item as OrganisationIdentification4);

                        if (!string.IsNullOrEmpty(partyOrg.BICOrBEI))
                        {
                            info.BICBEI = partyOrg.BICOrBEI;
                        }

                        if (partyOrg.Othr != null && partyOrg.Othr[0] != null)
                        {
                            info.Ident = partyOrg.Othr[0].Id;
                            if (partyOrg.Othr[0].SchmeNm != null)
                            {
                                info.IdentTyp = partyOrg.Othr[0].SchmeNm.Item;
                                info.IdentWyst = partyOrg.Othr[0].Issr;
                            }
                        }
                    }
                }

                // jest and OsobaTyp are written only when an Id item was present; otherwise the
                // values already in info stay.
                if (pCzyPersonI_1_Org > 0)
                {
                    info.jest = true;
                    info.OsobaTyp = pCzyPersonI_1_Org;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens a new session and loads the bank format, account and report into fields by
        /// impFormatID, impRachunekID and impRaportKBID. GetStatement and GetAccountReport later
        /// read bankFormat.CDCAdres from here. cdcVariant is refreshed only when the format was
        /// found, and the session the objects were created in is returned to the caller.
        /// </summary>
        private IAdoSession OpenSessionWithBankObjects()
        {
            IAdoSession session = Context.OptimaAccess.CreateSession();

            bankFormat = (IBnkFormatWym) session.CreateObject("CDN.BnkFormatyWym", "BFN_BFNID=" + impFormatID);
            bankAccount = (IRachunek) session.CreateObject("CDN.Rachunki", "BRa_BRaID=" + impRachunekID);
            bankReport = (IRaportKB) session.CreateObject("CDN.RaportyKB", "BRp_BRpID=" + impRaportKBID);

            if (bankFormat != null)
            {
                cdcVariant = (CDCWariant) bankFormat.CDCWariant;
            }

            return session;
        }

        private GetPaymentStatusReportResponseType SendDomesticTransfer(TransferRequestType request, bool ForeignAll)
        {
            return ExecuteTransfer(request, 0, ForeignAll);
        }

        private GetPaymentStatusReportResponseType SendForeignTransfer(TransferRequestType request)
        {
            return ExecuteTransfer(request, 1, false);
        }

        private GetPaymentStatusReportResponseType SendSepaTransfer(TransferRequestType request)
        {
            return ExecuteTransfer(request, 2, false);
        }

        /// <summary>
        /// Sends one transfer request and returns the payment status response, or null when the
        /// transport certificate choice is cancelled. The request goes either straight through
        /// Operation or, for terminal-server clients, via XML files run on the remote workstation.
        /// In both cases the signing flag and both thumbprints are cached in fields for the next
        /// transfer, and an error recorded by Operation is rethrown as its own exception.
        /// </summary>
        private GetPaymentStatusReportResponseType ExecuteTransfer(TransferRequestType request, int transferType, bool foreignAll)
        {
            GetPaymentStatusReportResponseType response = null;

            global::CDCService.Operation operation = null;
            try
            {
                operation = new global::CDCService.Operation();
                operation.cdcTransferRequest = request;

                global::CDCService.RequestParameters requestParameters = new global::CDCService.RequestParameters();

                requestParameters.endpointAddress = expFormat.CDCAdres;
                requestParameters.akronimRejestru = BankAccount.Akronim;

                // With online acceptance the transfer is sent unsigned. sendAllowed is a field and
                // is written back after the call, so it also stays false for later transfers on
                // the same instance.
                if (expKiedyAkceptacjaPrzelewow == WhenToAcceptPayments.Online)
                {
                    sendAllowed = false;
                }
                requestParameters.impPodpisuj = sendAllowed;

                requestParameters.SaveExchangeFiles = SaveExchangeFiles;
                requestParameters.ExchangeFilesFolder = ExchangeAndLogFilesFolder;
                requestParameters.SaveLogFiles = SaveLogFiles;
                requestParameters.LogFilesFolder = ExchangeAndLogFilesFolder;

                // The transport thumbprint is chosen once per instance and then reused;
                // SelectTransportCertificate may show a picker through
                // certificateWithBodyAndThumbprintHandler.
                if (string.IsNullOrEmpty(thumbprintCertyfikatuTransportowego))
                {
                    thumbprintCertyfikatuTransportowego = SelectTransportCertificate();
                    if (string.IsNullOrEmpty(thumbprintCertyfikatuTransportowego))
                        // Operacja została anulowana. Nie chcemy komunikować się z CDC, lecz chcemy od razu wyczyścić nieistotne informacje w procedurze $CDC z poziomu optimy.
                        return null;
                }

                requestParameters.thumbprintCertyfikatuTransportowego = thumbprintCertyfikatuTransportowego;

                // A signing certificate is asked for only when signing is on and none is cached.
                // Choosing none turns signing off for this request, and the copy-back after the
                // call carries that into sendAllowed.
                if (requestParameters.impPodpisuj)
                {
                    if (string.IsNullOrEmpty(thumbprintCertyfikatuDlaPodpisu))
                    {
                        thumbprintCertyfikatuDlaPodpisu = SelectSigningCertificate();
                        if (string.IsNullOrEmpty(thumbprintCertyfikatuDlaPodpisu))
                        {
                            requestParameters.impPodpisuj = false;
                        }
                    }
                }

                requestParameters.thumbprintCertyfikatuDlaPodpisu = thumbprintCertyfikatuDlaPodpisu;

                requestParameters.isBPH = false;
                requestParameters.isPEKAO = cdcVariant == CDCWariant.PROWIZJE_PKO;

                requestParameters.SignatureMode = SignatureMode;

                operation.requestParameters = requestParameters;

                // On the terminal-client path the whole Operation, request and parameters
                // included, is serialized to a server temp file and copied to the remote
                // workstation. RDPFile executes it there, and the response file is copied back and
                // deserialized.
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == UseDataFromTerminalClient.Yes)
                {
                    // klient działający na stacji końcowej zdalnej aplikacji

                    string _XmlFileRequest = this.XmlFileSpecInServerTempDir("EXP-ASP", "_PW-request");
                    // If XmlFileSpecInServerTempDir returned an empty path because
                    // ExchangeAndLogFilesFolder_Server is not set, SerializeXML writes nothing.
                    SerializeXML(operation, typeof(global::CDCService.Operation), _XmlFileRequest);

                    RDPFile rdpFile = new RDPFile();

                    string _RemoteXMLFileSpec; // zwracany plik po skopiowaniu na stację kliencką 
                    // _RemoteXMLFileSpec receives the path of the copy on the workstation, which
                    // the client-side transfer call below reads.
                    rdpFile.SaveTempFileToRemoteClient(out _RemoteXMLFileSpec, _XmlFileRequest);

                    string _XMLFileSpecResponse = string.Empty;
                    try
                    {
                        switch (transferType)
                        {
                            case 0: rdpFile.cdcDomesticTransfer(out _XMLFileSpecResponse, _RemoteXMLFileSpec); break;
                            case 1: rdpFile.cdcForeignTransfer(out _XMLFileSpecResponse, _RemoteXMLFileSpec); break; //Tutaj nie jest sprawdzane czy to eksport czy import
                            case 2: rdpFile.cdcSEPATransfer(out _XMLFileSpecResponse, _RemoteXMLFileSpec); break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the files on both machines are removed here before
                        // rethrowing, because the finally block further down belongs to a later
                        // try and is not reached from this catch.
                        rdpFile.DeleteFile(_RemoteXMLFileSpec);
                        rdpFile.DeleteFile(_XMLFileSpecResponse); // tu jeszcze nie ma pliku, jest ale pusty, lecz nie przeszkadza
                        
                        FileHelper.DeleteFile(_XmlFileRequest, false);

                        // A service error recorded in the Operation takes precedence over the
                        // transport exception: its summary and error list are kept for logging,
                        // and its own exception is thrown.
                        if (operation.exception != null)
                        {
                            ClientIdentifier = operation.exceptionSummaryMessage;
                            cdcErrors = operation.CDCErrorList;
                            throw operation.exception.GetException();
                        }
                        else
                            throw ex;
                    }

                    string _XmlFileResponse = this.XmlFileSpecInServerTempDir("EXP-ASP", "_PW-response");
                    rdpFile.UploadFileFromRemoteClient(_XMLFileSpecResponse, _XmlFileResponse); // copy file from local client

                    try
                    {
                        object _objStdResponse = null;
                        // The deserialized Operation replaces the local one, so the response, the
                        // parameters and any error read afterwards all come from the workstation's
                        // run.
                        DeSerializeXML(_XmlFileResponse, out _objStdResponse, typeof(global::CDCService.Operation));

                        operation = (_objStdResponse as global::CDCService.Operation);
                        response = operation.cdcTransferResponse;
                    }
                    catch (Exception)
                    {
                        ClientIdentifier = operation.exceptionSummaryMessage;
                        cdcErrors = operation.CDCErrorList;

                        throw operation.exception.GetException();
                    }
                    finally
                    {
                        // All four temp files are removed whether or not deserialization
                        // succeeded.
                        rdpFile.DeleteFile(_RemoteXMLFileSpec);
                        rdpFile.DeleteFile(_XMLFileSpecResponse);

                        FileHelper.DeleteFile(_XmlFileRequest, false);
                        FileHelper.DeleteFile(_XmlFileResponse, false);
                    }
                }
                else
                {

                    // On the local path, Operation performs the call itself with the parameters
                    // built above.
                    try
                    {
                        switch (transferType)
                        {
                            case 0: response = operation.DomesticTransfer(request, requestParameters); break;
                            case 1: response = operation.ForeignTransfer(request, requestParameters); break; //Tutaj nie jest sprawdzane czy to eksport czy import
                            case 2: response = operation.SEPATransfer(request, requestParameters); break;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (operation.exception != null)
                        {
                            ClientIdentifier = operation.exceptionSummaryMessage;
                            cdcErrors = operation.CDCErrorList;
                            throw operation.exception.GetException();
                        }
                        else
                            throw ex;
                    }
                }

                // Whatever the call left in the parameters is copied back, so a later transfer on
                // this instance reuses the same certificates and signing choice without asking
                // again.
                this.sendAllowed = operation.requestParameters.impPodpisuj;
                this.thumbprintCertyfikatuTransportowego = operation.requestParameters.thumbprintCertyfikatuTransportowego;
                this.thumbprintCertyfikatuDlaPodpisu = operation.requestParameters.thumbprintCertyfikatuDlaPodpisu;

                // The Operation can report a service error without throwing. That error is raised
                // here, after the certificate choices have already been saved.
                if (operation.exception != null)
                {
                    ClientIdentifier = operation.exceptionSummaryMessage;

                    // A summary that mentions the message identifier gets the
                    // cdcPrawdopodobniePrzelewJuzWyslanyDoBanku resource text appended;
                    // LogBankErrors does the same for such tags.
                    if (ClientIdentifier.Contains("Identyfikator wiadomosci (Document.CstmrCdtTrfInitn.GrpHdr.MsgId)"))
                    {
                        ClientIdentifier += CashAndBankResources.cdcPrawdopodobniePrzelewJuzWyslanyDoBanku;
                    }

                    cdcErrors = operation.CDCErrorList;
                    
                    throw operation.exception.GetException();
                }
            }
            finally
            {
                // Dispose runs on every exit, including the early null return after a cancelled
                // certificate choice.
                if (operation != null)
                    operation.Dispose();
            }

            return response;
        }

        /// <summary>
        /// GetPaymentStatusReport and GetAccountBalance take the endpoint from the format passed
        /// in. GetStatement and GetAccountReport instead use the bankFormat field, which
        /// OpenSessionWithBankObjects must have loaded first. Each one casts the object from
        /// ExecuteRequest to its response type and passes a null result through.
        /// </summary>
        private GetPaymentStatusReportResponseType GetPaymentStatusReport(GetPaymentStatusReportRequestType request, IBnkFormatWym impFormat)
        {
            object _response = ExecuteRequest(request, impFormat.CDCAdres);
            if (_response != null)
                return (GetPaymentStatusReportResponseType)_response;

            return null;
        }

        private GetStatementResponseType GetStatement(GetStatementRequestType request)
        {
            object _response = ExecuteRequest(request, bankFormat.CDCAdres);
            if (_response != null)
                return (GetStatementResponseType)_response;

            return null;
        }

        private GetAccountReportResponseType GetAccountReport(GetAccountReportRequestType request)
        {
            object _response = ExecuteRequest(request, bankFormat.CDCAdres);
            if (_response != null)
                return (GetAccountReportResponseType)_response;

            return null;
        }

        private GetAccountBalanceResponseType GetAccountBalance(GetAccountBalanceRequestType request, IBnkFormatWym impFormat)
        {
            object _response = ExecuteRequest(request, impFormat.CDCAdres);
            if (_response != null)
                return (GetAccountBalanceResponseType)_response;

            return null;
        }

        /// <summary>
        /// Runs one query request and returns the matching response object, or null when the
        /// certificate choice is cancelled. The runtime type of request selects which Operation
        /// property carries it and which call is made. A request of any other type leads to no
        /// call: that gives null on the local path and an exception on the terminal path, because
        /// no response file is produced.
        /// </summary>
        private object ExecuteRequest(object request, string addr)
        {
            object _response = null;

            string wywolywanaOperacja = string.Empty;

            global::CDCService.Operation operation = null;
            try
            {
                operation = new global::CDCService.Operation();

                #region WywolywanaOperacja assignment
                // The code assigned here becomes the temp file prefix on the terminal path and
                // decides whether the transport certificate is asked for again.
                if (request is GetPaymentStatusReportRequestType)
                {
                    wywolywanaOperacja = "STP";
                    operation.cdcGetPaymentStatusReportRequest = (GetPaymentStatusReportRequestType)request;
                }
                else if (request is GetStatementRequestType)
                {
                    wywolywanaOperacja = "WYC";
                    operation.cdcGetStatementRequest = (GetStatementRequestType)request;
                }
                else if (request is GetAccountReportRequestType)
                {
                    wywolywanaOperacja = "HO";
                    operation.cdcGetAccountReportRequest = (GetAccountReportRequestType)request;
                }
                else if (request is GetAccountBalanceRequestType)
                {
                    wywolywanaOperacja = "SLD";
                    operation.cdcGetAccountBalanceRequest = (GetAccountBalanceRequestType)request;
                }
                #endregion

                global::CDCService.RequestParameters requestParameters = new global::CDCService.RequestParameters();

                requestParameters.endpointAddress = addr;

                requestParameters.SaveExchangeFiles = SaveExchangeFiles;
                requestParameters.ExchangeFilesFolder = ExchangeAndLogFilesFolder;
                requestParameters.SaveLogFiles = SaveLogFiles;
                requestParameters.LogFilesFolder = ExchangeAndLogFilesFolder;

                // For SLD requests the transport certificate is chosen on every call, replacing
                // any cached thumbprint; other requests ask only when none is cached.
                if (wywolywanaOperacja == "SLD")
                {
                    thumbprintCertyfikatuTransportowego = SelectTransportCertificate();
                    if (string.IsNullOrEmpty(thumbprintCertyfikatuTransportowego))
                        // Operacja została anulowana. Nie chcemy komunikować się z CDC, lecz chcemy od razu wyczyścić nieistotne informacje w procedurze $CDC z poziomu optimy.
                        return null;
                }
                else if (string.IsNullOrEmpty(thumbprintCertyfikatuTransportowego))
                {
                    thumbprintCertyfikatuTransportowego = SelectTransportCertificate();
                    if (string.IsNullOrEmpty(thumbprintCertyfikatuTransportowego))
                        // Operacja została anulowana. Nie chcemy komunikować się z CDC, lecz chcemy od razu wyczyścić nieistotne informacje w procedurze $CDC z poziomu optimy.
                        return null;
                }

                requestParameters.thumbprintCertyfikatuTransportowego = thumbprintCertyfikatuTransportowego;
                requestParameters.isPEKAO = cdcVariant == CDCWariant.PROWIZJE_PKO;

                requestParameters.SignatureMode = SignatureMode;

                operation.requestParameters = requestParameters;

                #region LocalOrRDP

                // The exchange works as in ExecuteTransfer, with file names built from the
                // operation code, for example STP-ASP_yyyyMMddHHmmss-request.xml.
                if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == UseDataFromTerminalClient.Yes)
                {
                    // klient działający na stacji końcowej zdalnej aplikacji

                    string _XmlFileRequest = this.XmlFileSpecInServerTempDir(wywolywanaOperacja + "-ASP", "-request");
                    SerializeXML(operation, typeof(global::CDCService.Operation), _XmlFileRequest);

                    RDPFile rdpFile = new RDPFile();

                    string _RemoteXMLFileSpec; // zwracany plik po skopiowaniu na stację kliencką 
                    rdpFile.SaveTempFileToRemoteClient(out _RemoteXMLFileSpec, _XmlFileRequest);

                    string _XMLFileSpecResponse = string.Empty;
                    if (request is GetPaymentStatusReportRequestType)
                    {
                        rdpFile.cdcGetPaymentStatusReport(out _XMLFileSpecResponse, _RemoteXMLFileSpec);
                    }
                    else if (request is GetStatementRequestType)
                    {
                        rdpFile.cdcGetStatement(out _XMLFileSpecResponse, _RemoteXMLFileSpec);
                    }
                    else if (request is GetAccountReportRequestType)
                    {
                        rdpFile.cdcGetAccountReport(out _XMLFileSpecResponse, _RemoteXMLFileSpec);
                    }
                    else if (request is GetAccountBalanceRequestType)
                    {
                        rdpFile.cdcGetAccountBalance(out _XMLFileSpecResponse, _RemoteXMLFileSpec);
                    }

                    if(string.IsNullOrEmpty(_XMLFileSpecResponse))
                    {
                        // Prawdopodobnie nie posiada uprawnień do zapisu w folderze temp
                        throw new Exception(CashAndBankResources.cdcNieUdaloSieZapisacPlikuZOdpowiedziaNaKliencie);
                    }

                    string _XmlFileResponse = this.XmlFileSpecInServerTempDir(wywolywanaOperacja + "-ASP", "-response");
                    rdpFile.UploadFileFromRemoteClient(_XMLFileSpecResponse, _XmlFileResponse); // copy file from local client

                    try
                    {
                        object _objStdResponse = null;
                        DeSerializeXML(_XmlFileResponse, out _objStdResponse, typeof(global::CDCService.Operation));

                        operation = (_objStdResponse as global::CDCService.Operation);

                        // The error check sits inside the try, so the finally block still deletes
                        // the temp files when it throws.
                        if (operation.exception == null)
                        {
                            if (request is GetPaymentStatusReportRequestType)
                            {
                                _response = operation.cdcGetPaymentStatusReportResponse;
                            }
                            else if (request is GetStatementRequestType)
                            {
                                _response = operation.cdcGetStatementResponse;
                            }
                            else if (request is GetAccountReportRequestType)
                            {
                                _response = operation.cdcGetAccountReportResponse;
                            }
                            else if (request is GetAccountBalanceRequestType)
                            {
                                _response = operation.cdcGetAccountBalanceResponse;
                            }
                        }
                        else
                        {
                            ClientIdentifier = operation.exceptionSummaryMessage;
                            cdcErrors = operation.CDCErrorList;

                            throw operation.exception.GetException();
                        }
                    }
                    finally
                    {
                        rdpFile.DeleteFile(_RemoteXMLFileSpec);
                        rdpFile.DeleteFile(_XMLFileSpecResponse);

                        FileHelper.DeleteFile(_XmlFileRequest, false);
                        FileHelper.DeleteFile(_XmlFileResponse, false);
                    }
                }
                else
                {

                    // On the local path the request is read back from the Operation property set
                    // above and sent with the same parameters.
                    if (request is GetPaymentStatusReportRequestType)
                    {
                        _response = operation.GetPaymentStatusReport(operation.cdcGetPaymentStatusReportRequest, requestParameters);
                    }
                    else if (request is GetStatementRequestType)
                    {
                        _response = operation.GetStatement(operation.cdcGetStatementRequest, requestParameters);
                    }
                    else if (request is GetAccountReportRequestType)
                    {
                        _response = operation.GetAccountReport(operation.cdcGetAccountReportRequest, requestParameters);
                    }
                    else if (request is GetAccountBalanceRequestType)
                    {
                        _response = operation.GetAccountBalance(operation.cdcGetAccountBalanceRequest, requestParameters);
                    }
                }

                #endregion

                // Only the transport thumbprint is copied back, because these requests set no
                // signing parameters.
                this.thumbprintCertyfikatuTransportowego = operation.requestParameters.thumbprintCertyfikatuTransportowego;

                // A local call that recorded an error without throwing is turned into the
                // Operation's exception here, after the thumbprint has been saved.
                if (operation.exception != null)
                {
                    ClientIdentifier = operation.exceptionSummaryMessage;
                    cdcErrors = operation.CDCErrorList;
                    throw operation.exception.GetException();
                }
            }
            finally
            {
                if (operation != null)
                    operation.Dispose();
            }

            return _response;
        }

        /// <summary>
        /// Returns the exception to report. A fault carrying a Document2 detail is returned
        /// unchanged, but each of its ErrDesc entries is added to cdcErrors under its RuleId for
        /// LogBankErrors and BuildErrorText. A certificate-not-found message is wrapped in
        /// OptimaMessageException with CdcCertificateWasNotFound. Any other exception passes
        /// through as it is.
        /// </summary>
        private Exception TranslateException(Exception ex)
        {
            Exception rtn = ex;

            #region WCD Arch
            if (ex is FaultException<Document2>)
            {
                FaultException<Document2> fault = (ex as FaultException<global::CDCService.CDC.Document2>);
                foreach (ValidationResult3 val in fault.Detail.ErrRpt.ErrDesc)
                {
                    global::CDCService.CDCError cdcErr = new global::CDCService.CDCError(val.RuleId);

                    // The tags attached to every added error come from ErrDesc[0].Elmt. Each is
                    // formatted as the DescribeTag result for the element name followed by its
                    // path in parentheses.
                    if (fault.Detail.ErrRpt.ErrDesc[0].Elmt != null)
                    {
                        foreach (var item in fault.Detail.ErrRpt.ErrDesc[0].Elmt)
                            cdcErr.errTags.Add(DescribeTag(item.ElmtNm) + " (" + item.ElmtPth + ")");
                    }

                    cdcErrors.Add(cdcErr);
                }
            }
            #endregion
            else if (ex.Message.Contains("Nie można znaleźć certyfikatu X.509 przy użyciu następujących kryteriów wyszukiwania"))
            {
                // The match is made on the exception's message text, so it depends on that exact
                // wording.
                rtn = new OptimaMessageException(OptimaMessageId.CdcCertificateWasNotFound, ex);
            }

            return rtn;
        }

        /// <summary>
        /// Writes cdcErrors under a log level named pOperation. An error without errCode logs
        /// nonCDCErrMessage, one without tags logs GetErrMessagePl(), and one with tags opens a
        /// nested level listing them. The list is cleared at the end even when there is no log, so
        /// the errors are reported only once.
        /// </summary>
        private void LogBankErrors(string pOperation)
        {
            if (cdcErrors.Count == 0)
                return;

            if (log != null)
            {
                log.OpenLevel(pOperation);

                foreach (global::CDCService.CDCError cdcErr in cdcErrors)
                {
                    if (string.IsNullOrEmpty(cdcErr.errCode))
                    {
                        log.Append(EventType.Error, cdcErr.nonCDCErrMessage); // nie powinno się zdarzyć, wtedy errCode powinno być zawsze ustawione
                        continue;
                    }

                    string err = cdcErr.GetErrMessagePl();

                    if (cdcErr.errTags.Count == 0)
                    {
                        log.Append(EventType.Error, err);
                        continue;
                    }

                    err += " " + CashAndBankResources.cdcPonizejListaBlednychTagow;

                    log.OpenLevel(err);
                    foreach (string tag in cdcErr.errTags)
                    {
                        string tagMod = tag;
                        // Tags that mention the message identifier get the
                        // cdcPrawdopodobniePrzelewJuzWyslanyDoBanku text appended before they are
                        // logged.
                        if (tagMod.Contains("Identyfikator wiadomosci (Document.CstmrCdtTrfInitn.GrpHdr.MsgId)"))
                        {
                            tagMod += CashAndBankResources.cdcPrawdopodobniePrzelewJuzWyslanyDoBanku;
                        }

                        log.Append(EventType.Error, DescribeTag(tagMod));
                    }
                    log.CloseLevel();
                }

                log.CloseLevel();
            }

            ClearErrors();
        }

        /// <summary>
        /// Only the exact name MsgId is replaced, by the cdcBladIdentyfikatoraPrzelewuDuplikacja
        /// resource formatted with that name. Any other text, including tags already formatted as
        /// name plus path, is returned as is.
        /// </summary>
        private string DescribeTag(string nazwaTaga)
        {
            if (nazwaTaga == "MsgId")
            {
                return string.Format(CashAndBankResources.cdcBladIdentyfikatoraPrzelewuDuplikacja, nazwaTaga);
            }

            return nazwaTaga;
        }

        /// <summary>
        /// Builds one line of text from cdcErrors without clearing it, so it must run before
        /// LogBankErrors or LogCDCError empties the list. With no errors it returns ex.Message, or
        /// an empty string for a null ex. Example: error A with tags T1 and T2, followed by error B
        /// without errCode, gives "A-text &gt;&gt; T1, T2 | B-message". An error with a code but no
        /// tags ends with " &gt;&gt; ".
        /// </summary>
        private string BuildErrorText(Exception ex)
        {
            string rtnErr = string.Empty;

            if (cdcErrors.Count == 0)
            {
                if (ex != null)
                    rtnErr = ex.Message;
            }
            else
            {
                int pI = 0;

                foreach (global::CDCService.CDCError cdcErr in cdcErrors)
                {
                    pI++;
                    if (pI > 1)
                        rtnErr += " | ";

                    if (string.IsNullOrEmpty(cdcErr.errCode))
                    {
                        // nie powinno się zdarzyć, wtedy errCode powinno być zawsze ustawione
                        rtnErr += cdcErr.nonCDCErrMessage;
                        continue;
                    }

                    rtnErr += cdcErr.GetErrMessagePl() + " >> ";

                    int pJ = 0;
                    foreach (string tag in cdcErr.errTags)
                    {
                        pJ++;
                        rtnErr += tag;
                        if (pJ < cdcErr.errTags.Count)
                            rtnErr += ", ";
                    }
                }
            }

            return rtnErr;
        }

        private void ClearErrors()
        {
            if (cdcErrors.Count == 0)
                return;

            cdcErrors.Clear();
        }

        private string NewMessageId()
        {
            string rtn = string.Empty;

            rtn = Guid.NewGuid().ToString();

            return ShortenMessageId(rtn);
        }

        /// <summary>
        /// All dashes are removed before Sub(0, 34); for the default Guid text, which has four
        /// dashes, that leaves 32 hex digits.
        /// </summary>
        private string ShortenMessageId(string id)
        {
            // max 35 length, excluding "-"
            return id.Replace("-", "").Sub(0, 34);
        }

        #region XML

        /// <summary>
        /// Returns a free file name in the system temp folder; ExchangeAndLogFilesFolder_Server
        /// only decides whether a name is produced at all. The name is prefix_yyyyMMddHHmmss
        /// followed by the suffix, with _1, _2 and so on added while the name already exists. After
        /// 1000 tries the last candidate, _999, is returned even if it exists.
        /// </summary>
        public string XmlFileSpecInServerTempDir(string _prf, string _suf)
        {
            string rtn = string.Empty;

            if (string.IsNullOrEmpty(ExchangeAndLogFilesFolder_Server))
            {
                // używana tylko do zapisu plików XML, żeby można je było odczytać z serwera
                return rtn;
            }

            int pI = 0;
            DateTime refDt = DateTime.Now;
            string ptTemp = System.IO.Path.GetTempPath();
            if (ptTemp.Length > 0)
            {
                if (ptTemp.Sub(ptTemp.Length - 1) != "\\")
                    ptTemp += "\\";
            }

            do
            {
                rtn = ptTemp + _prf + "_" + refDt.Year.ToString() + refDt.Month.ToString("00")
                      + refDt.Day.ToString("00") + refDt.Hour.ToString("00")
                      + refDt.Minute.ToString("00") + refDt.Second.ToString("00")
                      + _suf
                      + (pI > 0 ? "_" + pI.ToString() : string.Empty) + ".xml";
                if (!System.IO.File.Exists(rtn))
                    break;

                pI++;
            } while (pI < 1000);

            return rtn;
        }

        /// <summary>
        /// Writes the object as XML to the given path, replacing any existing file; an empty path
        /// writes nothing.
        /// </summary>
        public void SerializeXML(object _object, Type _type, string _xmlFileSpec)
        {
            if (string.IsNullOrEmpty(_xmlFileSpec))
                return;

            {
                // The file is deleted first because FileMode.CreateNew throws IOException when the
                // file already exists.
                if (System.IO.File.Exists(_xmlFileSpec))
                    System.IO.File.Delete(_xmlFileSpec);
            }

            FileStream reader = new FileStream(_xmlFileSpec, FileMode.CreateNew);
            try
            {
                XmlSerializer ser = new XmlSerializer(_type);
                ser.Serialize(reader, _object);
                reader.Close();

                // The serializer's output is reloaded into an XmlDocument and saved over the same
                // file, so what lands on disk is XmlDocument's rendering of it.
                XmlDocument doc = new XmlDocument();
                doc.Load(_xmlFileSpec);
                doc.PreserveWhitespace = true;

                doc.Save(_xmlFileSpec);
            }
            finally
            {
                reader.Close();
            }

        }

        /// <summary>
        /// Reads the whole file with XmlSerializer for the given type. An empty path yields a null
        /// object, and a missing file makes FileStream throw.
        /// </summary>
        public void DeSerializeXML(string _xmlFileSpec, out object _object, Type _type)
        {
            _object = null;
            if (string.IsNullOrEmpty(_xmlFileSpec))
                return;

            FileStream reader = new FileStream(_xmlFileSpec, FileMode.Open);
            try
            {
                XmlSerializer ser = new XmlSerializer(_type);
                _object = ser.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        #endregion

        /// <summary>
        /// Joins the configured name parts Nazwa1_PF and Nazwa2_PF through ConcatStr with 70 as the
        /// limit argument, then strips every double and single quote from the result.
        /// </summary>
        public string CDCNazwaFirmy()
        {
            string nazwaFirmy = BnkServicesCommonTools.ConcatStr(Context.ConfigAccess.GetValue(@"Nazwa1_PF"), Context.ConfigAccess.GetValue(@"Nazwa2_PF"), 70);

            if (!string.IsNullOrEmpty(nazwaFirmy))
            {
                nazwaFirmy = nazwaFirmy.Replace(@"""", "").Replace(@"'", "");
            }

            return nazwaFirmy;
        }

        /// <summary>
        /// Splits the account number with RozbijNumerRachunkuIBAN into rt_2 and rt_26, and returns
        /// only rt_2 passed through TruncStr with 8; rt_26 is not used.
        /// </summary>
        public string CDCNRB(string _rachunekNr)
        {
            string rt_2 = string.Empty, rt_26 = string.Empty;

            Context.KasaBank.RozbijNumerRachunkuIBAN(_rachunekNr, ref rt_2, ref rt_26);

            return BnkServicesCommonTools.TruncStr(rt_2, 8);
        }

        /// <summary>
        /// Logs a failed bank operation under _opis. Collected bank errors go to LogBankErrors,
        /// which also clears them. With no errors, the exception message is logged, using the inner
        /// message for an EndpointNotFoundException that has one. When log is null nothing is
        /// written, but collected errors are still cleared.
        /// </summary>
        public void LogCDCError(Exception _ex, string _opis)
        {
            if (cdcErrors != null)
            // Obsluga zwrotu bledu od CDC i logowanie do systemu
            {
                if (cdcErrors.Count > 0)
                {
                    LogBankErrors(_opis + " " + CashAndBankResources.cdcZPowoduBledowZglaszanychPrzezBankPonizejIchLista);
                }
                else
                {
                    if (log != null)
                    {
                        if (_ex is System.ServiceModel.EndpointNotFoundException && (_ex.InnerException != null))
                        {
                            log.Append(EventType.Error, _opis + " " + string.Format(CashAndBankResources.cdcZPowoduBledu, _ex.InnerException.Message));
                        }
                        else
                        {
                            log.Append(EventType.Error, _opis + " " + string.Format(CashAndBankResources.cdcZPowoduBledu, _ex.Message));
                        }

                    }
                }
            }
            else
            {
                if (log != null)
                {
                    log.Append(EventType.Error, _opis + " " + string.Format(CashAndBankResources.cdcZPowoduBledu, _ex.Message));
                }
            }
        }

        /// <summary>
        /// Picks the transport certificate thumbprint. The account comes from cdcTypAkcji: Eksport
        /// uses BankAccount, Stan uses actRachunek, Import uses bankAccount and Salda uses
        /// currentAccount. The default is the first certificate of that account's bank whose
        /// operator is the logged-in operator. When certificateWithBodyAndThumbprintHandler is set,
        /// it is shown that default and its answer wins; otherwise the default is returned without
        /// asking.
        /// </summary>
        private string SelectTransportCertificate()
        {
            string certyfikatKomunikacyjny = string.Empty;

            IRachunek rach = null;

            switch (cdcTypAkcji)
            {
                case CDCTypAkcji.Eksport:
                    rach = BankAccount;
                    break;
                case CDCTypAkcji.Stan:
                    rach = actRachunek;
                    break;
                case CDCTypAkcji.Import:
                    rach = bankAccount;
                    break;
                case CDCTypAkcji.Salda:
                    rach = currentAccount;
                    break;
            }

            string bankAkronim = string.Empty;
            if (rach != null)
                bankAkronim = rach.Akronim;

            if (rach != null && rach.Bank != null && rach.Bank.Certyfikaty != null)
            {
                CDNBase.ICollection ownerCertificates = rach.Bank.Certyfikaty;

                if (cdcTypAkcji == CDCTypAkcji.Eksport)
                {
                    rach = BankAccount;
                    ownerCertificates = rach.Bank.Certyfikaty;
                }

                foreach (IBankCertyfikat certyfikat in ownerCertificates)
                {
                    // A certificate whose operator cannot be read counts as operator ID 0 for the
                    // comparison below.
                    int idOperatora = 0;
                    try { idOperatora = ((CDNHeal.IOperator)certyfikat.Operator).ID; }
                    catch { } // operator certyfikatu może być nieaktualny
                    if (idOperatora == Context.LoginData.OperatorId)
                    {
                        certyfikatKomunikacyjny = certyfikat.Thumbprint;
                        break;
                    }
                }
            }

            if (certificateWithBodyAndThumbprintHandler != null)
                return certificateWithBodyAndThumbprintHandler(Context
                    , CashAndBankResources.WybierzCertyfikatKomunikacyjnyZListy_Title
                    , string.Format(CashAndBankResources.WybierzCertyfikatKomunikacyjnyZListy_Body, bankAkronim)
                    , ""
                    , certyfikatKomunikacyjny);

            return certyfikatKomunikacyjny;        
        }

        /// <summary>
        /// Always goes through selectCertificateHandler with no preselected certificate; an empty
        /// answer makes ExecuteTransfer send the transfer unsigned.
        /// </summary>
        private string SelectSigningCertificate()
        {
            return selectCertificateHandler(Context
                    , CashAndBankResources.WybierzCertyfikatDoPodpisuZListy_Title
                    , CashAndBankResources.WybierzCertyfikatDoPodpisuZListy_Body
                    , "");
        }

        /// <summary>
        /// Splits _str into two parts of at most _len characters each, and text beyond the second
        /// part is dropped. A string no longer than _len comes back whole, with an empty second
        /// part. Example with _len 5 and the dash flag set: "ABCDE-FGH" gives "ABCDE" and "FGH".
        /// </summary>
        public void PodzielStringNaDwa(string _str, ref string _str1, ref string _str2, int _len, bool _str2BezPoczatkowejKreski)
        {
            if (_str.Length <= _len)
            {
                _str1 = _str;
                _str2 = string.Empty;
                return;
            }

            _str1 = _str.Sub(0, _len);
            _str2 = _str.Sub(_len);

            // The dash is removed before the second part is cut, so it does not use up one of that
            // part's _len characters.
            if (_str2BezPoczatkowejKreski && _str2[0] == '-')
                _str2 = _str2.Sub(1); // bez minusa

            _str2 = _str2.Sub(0, _len);
        }
    }
}
