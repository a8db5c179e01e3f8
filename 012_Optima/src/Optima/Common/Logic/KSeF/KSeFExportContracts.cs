// Answer and option types of the Optima.Core KSeF export services (IKSeFExportService, IHaMagExportService,
// IKSeFService in Optima/Core/CoreServiceContracts.cs); the Optima.Core library is not in this repository.
// Written from their caller, 013 KSeF2Sender: the members it reads. Class names the caller does not name are ours.
using System;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports
{
    /// <summary>Extra checks of IHaMagExportService.CanSendDocument / IsDocumentEligibleForKsef.</summary>
    [Flags]
    public enum KsefCheckDocumentOptions
    {
        None = 0,
        /// <summary>The document is checked before it is confirmed (it may still be in the buffer).</summary>
        CheckBeforeConfirmDocument = 1
    }

    /// <summary>Answer of IKSeFExportService.ValidateInvoiceWithKsefSchema.</summary>
    public class KsefSchemaValidationResult
    {
        public bool IsValid { get; set; }
        public string ErrorMessage { get; set; }
        public List<KsefSchemaValidationError> ValidationErrors { get; set; } = new List<KsefSchemaValidationError>();
    }

    public class KsefSchemaValidationError
    {
        public string Message { get; set; }
    }

    /// <summary>Answer of IKSeFExportService.SendBatchInvoices: the invoices sent online and those sent offline.</summary>
    public class BatchSendInvoicesResult
    {
        public BatchSendResult OnlineInvoicesResult { get; set; }
        public BatchSendResult OfflineInvoicesResult { get; set; }
    }

    public class BatchSendResult
    {
        public string GeneralError { get; set; }
        public List<BatchSendInvoiceInfo> InvoiceInfos { get; set; } = new List<BatchSendInvoiceInfo>();
        public PackageLimitInfo PackageLimitInfo { get; set; }
    }

    /// <summary>One invoice of a batch; File is the sent e-invoice (empty when it was not sent).</summary>
    public class BatchSendInvoiceInfo
    {
        public string InvoiceNumber { get; set; }
        public byte[] File { get; set; }
    }

    /// <summary>Notice about the company's KSeF document package (empty when there is nothing to say).</summary>
    public class PackageLimitInfo
    {
        public string Message { get; set; }
    }

    /// <summary>Answer of IKSeFService.SendInvoice: ExceptionCode 0 is an information, any other an error.</summary>
    public class SendInvoiceResult
    {
        public List<KSeFExceptionInfo> Errors { get; set; } = new List<KSeFExceptionInfo>();
    }

    public class KSeFExceptionInfo
    {
        public int ExceptionCode { get; set; }
        public string ExceptionDescription { get; set; }
    }

    /// <summary>The company's KSeF settings do not allow the operation.</summary>
    public class IncorrectKsefConfigurationException : Exception
    {
        public IncorrectKsefConfigurationException(string message) : base(message)
        {
        }
    }

    /// <summary>A document has no KSeF reference number yet (nothing to ask a receipt for).</summary>
    public class MissingKSeFReferenceNumberException : Exception
    {
        public MissingKSeFReferenceNumberException(string message) : base(message)
        {
        }
    }
}
