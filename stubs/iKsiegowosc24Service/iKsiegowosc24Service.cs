// Stands in for the client of the iKsiegowosc24 web service (the partner's online accounting office server: office clients,
// branches, mailbox, Betterfly access, operator/client sync). That server is not reachable from here: every call is refused
// with a WebException (no answer, no canned data), which the callers already catch and log (StartOpenWait blocks,
// UnauthorizedAccess, LoadAllOfficeClients -> null). Members are the ones 010/013/014 call.
using System;
using System.Net;

namespace iKsiegowosc24Service
{
	public class iKsiegowosc24Service
	{
		private readonly string serviceUrl;

		/// <summary>The callers pass (SSOService.IsProdEnv, URL with the gateway token, service URL, null, true, true).</summary>
		public iKsiegowosc24Service(bool isProductionEnvironment, string urlWithGatewayToken, string serviceUrl, object settings, bool option1, bool option2)
		{
			this.serviceUrl = serviceUrl;
		}

		/// <summary>State id of a closed mailbox thread (compared with MailboxThreadData.State.Id).</summary>
		public string THREAD_STATE_CLOSED
		{
			get { return "closed"; }
		}

		public void GetSession() { throw Unavailable(); }

		public OfficeClientsData GetAccountClients(int offset, int limit) { throw Unavailable(); }

		public OfficeBranch[] GetAccountClientsBranches() { throw Unavailable(); }

		public ExchangeActivatedResponse AddAccountClient(NewOfficeClient client) { throw Unavailable(); }

		public ServiceResponse DeleteAccountClientOrder(int clientId, int orderId) { throw Unavailable(); }

		public MailboxData GetMailbox() { throw Unavailable(); }

		public MailboxData GetMailboxThreads(int offset, int limit, bool onlyUnread, string search, string sortType, int forClientId) { throw Unavailable(); }

		public MailboxThreadData GetMailboxThread(string threadId) { throw Unavailable(); }

		public byte[] GetMailboxAttachment(string attachmentId) { throw Unavailable(); }

		public void AddMailboxThread(int recipientClientId, string subject, string message, string attachmentFileName, string attachmentFileContent, int attachmentFileSize) { throw Unavailable(); }

		public void AddNewMailToMailThread(string threadId, string message) { throw Unavailable(); }

		public void AddNewMailWithAttachmentToMailThread(string threadId, string message, string attachmentFileName, string attachmentFileContent, int attachmentFileSize) { throw Unavailable(); }

		public void CloseMailThread(string threadId) { throw Unavailable(); }

		public OCRPackageSharingData GetOCRPackageSharing() { throw Unavailable(); }

		public ServiceResponse SetOCRPackageSharing(bool shareOcrPacketWithClients) { throw Unavailable(); }

		public BetterflyAccessResponse BetterflyAccess(BetterflyAccessRequest request) { throw Unavailable(); }

		public void SyncOperators(OperatorsSyncData data) { throw Unavailable(); }

		public void SyncClients(ClientsSyncData data) { throw Unavailable(); }

		private WebException Unavailable()
		{
			return new WebException("iKsiegowosc24: the accounting office server (" + serviceUrl + ") is not available here.", WebExceptionStatus.ConnectFailure);
		}
	}
}

namespace iKsiegowosc24Service.Errors
{
	/// <summary>The server refused the session (the callers then sign in again).</summary>
	public class UnauthorizedAccessException : Exception
	{
		public UnauthorizedAccessException(string message) : base(message) { }
	}
}
