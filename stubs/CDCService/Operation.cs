// Stands in for the CDC bank web-service client library (CDCService): the operation the ERP hands its requests to
// (directly, or serialized to XML for the terminal client's copy of the library), its parameters and the errors it
// reports. The CDC service is not here: every call to it refuses with a System.ServiceModel.CommunicationException
// (an unreachable service), which the callers already handle.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CDCService.CDC;

namespace CDCService
{
    public enum ExchangeFilesSavingMode { NotSave, SaveOnLocalDrive, SaveToServerAndClient }

    public enum LogFilesSavingMode { NotSave, SaveOnLocalDrive, SaveToServerAndClient }

    public enum SignatureMode { MultiSignature }

    /// <summary>What the ERP tells the service call: the service's address, the certificates and where to keep files.</summary>
    public class RequestParameters
    {
        public string endpointAddress { get; set; }
        public string akronimRejestru { get; set; }
        public bool impPodpisuj { get; set; }
        public ExchangeFilesSavingMode SaveExchangeFiles { get; set; }
        public string ExchangeFilesFolder { get; set; }
        public LogFilesSavingMode SaveLogFiles { get; set; }
        public string LogFilesFolder { get; set; }
        public string thumbprintCertyfikatuTransportowego { get; set; }
        public string thumbprintCertyfikatuDlaPodpisu { get; set; }
        public bool isBPH { get; set; }
        public bool isPEKAO { get; set; }
        public SignatureMode SignatureMode { get; set; }
    }

    /// <summary>An exception an operation kept (it travels in the operation's XML form); GetException gives it back.</summary>
    public class OperationException
    {
        public string Message { get; set; }

        public OperationException() { }

        public OperationException(Exception ex) { Message = ex.Message; }

        public Exception GetException() => new CommunicationException(Message);
    }

    /// <summary>An error the CDC service reports: its code (errCode), the XML tags it names, or another failure's text.</summary>
    public class CDCError
    {
        public string errCode { get; set; }
        public List<string> errTags { get; set; } = new List<string>();
        public string nonCDCErrMessage { get; set; }

        public CDCError() { }

        public CDCError(string errCode) { this.errCode = errCode; }

        /// <summary>The error's text; the service's own texts for its codes are not here, so the code stands for itself.</summary>
        public string GetErrMessagePl() => string.IsNullOrEmpty(errCode) ? nonCDCErrMessage : errCode;
    }

    /// <summary>One exchange with the CDC service: a request, its answer, or the exception it ended with.</summary>
    public class Operation : IDisposable
    {
        public RequestParameters requestParameters { get; set; }
        public OperationException exception { get; set; }
        public string exceptionSummaryMessage { get; set; }
        public List<CDCError> CDCErrorList { get; set; } = new List<CDCError>();

        public TransferRequestType cdcTransferRequest { get; set; }
        public GetPaymentStatusReportResponseType cdcTransferResponse { get; set; }
        public GetPaymentStatusReportRequestType cdcGetPaymentStatusReportRequest { get; set; }
        public GetPaymentStatusReportResponseType cdcGetPaymentStatusReportResponse { get; set; }
        public GetStatementRequestType cdcGetStatementRequest { get; set; }
        public GetStatementResponseType cdcGetStatementResponse { get; set; }
        public GetAccountReportRequestType cdcGetAccountReportRequest { get; set; }
        public GetAccountReportResponseType cdcGetAccountReportResponse { get; set; }
        public GetAccountBalanceRequestType cdcGetAccountBalanceRequest { get; set; }
        public GetAccountBalanceResponseType cdcGetAccountBalanceResponse { get; set; }

        public GetPaymentStatusReportResponseType DomesticTransfer(TransferRequestType request, RequestParameters parameters) => Call<GetPaymentStatusReportResponseType>(parameters);
        public GetPaymentStatusReportResponseType ForeignTransfer(TransferRequestType request, RequestParameters parameters) => Call<GetPaymentStatusReportResponseType>(parameters);
        public GetPaymentStatusReportResponseType SEPATransfer(TransferRequestType request, RequestParameters parameters) => Call<GetPaymentStatusReportResponseType>(parameters);
        public GetPaymentStatusReportResponseType GetPaymentStatusReport(GetPaymentStatusReportRequestType request, RequestParameters parameters) => Call<GetPaymentStatusReportResponseType>(parameters);
        public GetStatementResponseType GetStatement(GetStatementRequestType request, RequestParameters parameters) => Call<GetStatementResponseType>(parameters);
        public GetAccountReportResponseType GetAccountReport(GetAccountReportRequestType request, RequestParameters parameters) => Call<GetAccountReportResponseType>(parameters);
        public GetAccountBalanceResponseType GetAccountBalance(GetAccountBalanceRequestType request, RequestParameters parameters) => Call<GetAccountBalanceResponseType>(parameters);

        private T Call<T>(RequestParameters parameters)
        {
            requestParameters = parameters;
            throw new CommunicationException("The CDC bank service is not available here (" + parameters?.endpointAddress + ").");
        }

        public void Dispose() { }
    }
}
