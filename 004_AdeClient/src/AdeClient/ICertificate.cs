using CDNBase;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;

namespace AdeClient
{
	/// <summary>
	/// The Guid and the member order are the COM contract, so add new members only at the end.
	/// </summary>
	[ComVisible(true)]
	[Guid("8AEF9FC6-5100-4f7a-AFA6-BE17670EC183")]
	public interface ICertificate
	{
		string SerialNumber
		{
			get;
		}

		string Subject
		{
			get;
		}

		// Metoda wywoływana jako pierwsza przez aplikację bardziej biurową.
		// Zwraca do aplikacji DN umożliwiający wygenerowanie CSR.
		string generateRequest(string distinguishedName);

		string generateRenewRequest(ICertificate qwe);

		// Po wywołaniu GenerateRequest aplikacja akceptuje odpowiedź z Systemu.
		// Natychmiast po tej operacji klucze są instalowane do systemowego Storeu
		void acceptResponse(string pkcs7);

		X509Certificate2 Certificate
		{
			get;
			set;
		}

		/// <summary>
		/// Results come back through the ref array parameter, which COM exposes as an in/out
		/// SAFEARRAY.
		/// </summary>
		void listCertificates(string storename, ref ICertificate[] certificates);

		/// <summary>
		/// C# long is 64-bit, so COM sees Id as a 64-bit integer rather than a 32-bit LONG.
		/// </summary>
		long Id { get; }

		bool compareX500(string DN1, string DN2);
		void installCertificate(string[] certificate);

		void exportPFX(ref Byte[] pfx, string password);

		/// <summary>
		/// Do przechowania certyfikatu w myStore z kluczami niedostępnymi do odczytu
		/// </summary>
		/// <param name="pfx"></param>
		/// <param name="password"></param>
		void importPFX(Byte[] pfx, string password);

		Byte[] PFX
		{
			get;
			set;
		}

		// Opróżnia podany Store
		void clearStore(string store);

		// Usuwa wskazany certyfikat z pobranej tablicy certyfikatów w modelu COM
		void removeCertificate(ICertificate cert, string store);

		void Select();
		void SelectWithParentWindow(IntPtr parent);

		void DisplayWithParentWindow(IntPtr parent);
	}

}
