// Stands in for the data contracts of the iKsiegowosc24 web-service client (see iKsiegowosc24Service.cs): plain classes with
// the members the callers build and read.
using System;

namespace iKsiegowosc24Service
{
	public class ServiceError
	{
		public string Header { get; set; }
		public string Message { get; set; }
	}

	public class ServiceSuccess
	{
	}

	/// <summary>Answer of an operation: Success on success, else Error.</summary>
	public class ServiceResponse
	{
		public ServiceSuccess Success { get; set; }
		public ServiceError Error { get; set; }
	}

	public class ExchangeActivatedResponse : ServiceResponse
	{
		public int ClientId { get; set; }
	}

	public class OfficeClient
	{
		public int ClientId { get; set; }
		public int OrderId { get; set; }
		public string CompanyName { get; set; }
		public string Nip { get; set; }
		public string Email { get; set; }
		public string Branch { get; set; }
		public bool IsActive { get; set; }
		public bool IsRealized { get; set; }
		public DateTime ExchangeActivationDate { get; set; }
		public DateTime LicenseExpirationDate { get; set; }
		public string LicenseType { get; set; }
	}

	public class OfficeClientsData
	{
		public int TotalRowCount { get; set; }
		public OfficeClient[] Clients { get; set; }
	}

	public class NewOfficeClient
	{
		public string Nip { get; set; }
		public string Login { get; set; }
		public int CompanyClientId { get; set; }
		public int ExchangeBranchId { get; set; }
		public string SelectedCompanySystem { get; set; }
		public string OfficeContactEmail { get; set; }
		public string OfficeContactPerson { get; set; }
		public string Source { get; set; }
	}

	public class OfficeBranch
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Symbol { get; set; }
	}

	public class MailboxData
	{
		public int ThreadsCount { get; set; }
		public MailboxThreadData[] Threads { get; set; }
	}

	public class MailboxParticipantData
	{
		public bool IsAccountingOffice { get; set; }
		public string CompanyName { get; set; }
		public string PersonEmail { get; set; }
	}

	public class MailboxThreadStateData
	{
		public string Id { get; set; }
	}

	public class MailboxThreadData
	{
		public string Id { get; set; }
		public string Subject { get; set; }
		public MailboxParticipantData Author { get; set; }
		public MailboxParticipantData Recipient { get; set; }
		public DateTime CreatedAt { get; set; }
		public bool WasReaded { get; set; }
		public MailboxThreadStateData State { get; set; }
		public MailboxMessageData[] Messages { get; set; }
	}

	public class MailboxAttachmentData
	{
		public string Id { get; set; }
		public string Filename { get; set; }
	}

	public class MailboxMessageData
	{
		public string Id { get; set; }
		public MailboxParticipantData Author { get; set; }
		public string Content { get; set; }
		public DateTime CreatedAt { get; set; }
		public MailboxAttachmentData Attachment { get; set; }
	}

	public class OCRPackageSharingData
	{
		public bool ShareOcrPacketWithClients { get; set; }
	}

	public class BetterflyAccessRequest
	{
		public string Nip { get; set; }
		public string Email { get; set; }
	}

	public class BetterflyAccessResponse
	{
	}

	public enum DefaultAdvisorType
	{
		None,
		Accounting,
		Payroll
	}

	public class OperatorData
	{
		public int OperatorId { get; set; }
		public string Code { get; set; }
		public string FullName { get; set; }
		public string SsoHash { get; set; }
		public bool IsAccountingAdvisor { get; set; }
		public bool IsPayrollAdvisor { get; set; }
		public bool IsAdvisor { get; set; }
		public bool IsActive { get; set; }
	}

	public class OperatorsSyncData
	{
		public int OfficeDepartmentId { get; set; }
		public int PreviousOfficeDepartmentId { get; set; }
		public OperatorData[] Operators { get; set; }
	}

	public class ClientData
	{
		public int ClientId { get; set; }
		public string CompanyName { get; set; }
		public string TaxId { get; set; }
		public int? AccountingAdvisorOperatorId { get; set; }
		public int? PayrollAdvisorOperatorId { get; set; }
		public DefaultAdvisorType DefaultAdvisor { get; set; }
	}

	public class ClientsSyncData
	{
		public ClientData[] Clients { get; set; }
	}
}
