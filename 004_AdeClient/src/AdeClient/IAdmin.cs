using CDNBase;
using OP_IMPEXPLib;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web.Services;
using System.Web.Services.Description;
using System.Xml.Serialization;
using ADODB;

namespace AdeClient
{
	/// <summary>
	/// The Guid and the order of members form the COM contract. Compiled clients call by slot
	/// position, so add new members only at the end. The second SetLogin overload is exported to
	/// COM under a decorated name.
	/// </summary>
	[Guid("850C901D-1B7F-462c-A87A-ECA129A57A49")]
	[ComVisible(true)]
	public interface IAdmin
	{

		// [ADMCLIENTAPI]
		void CreateAccount();

		// [ADMCLIENTAPI]
		void AddDivision(IDivision division);

		/// <summary>
		/// IDivision[] crosses COM as a SAFEARRAY of interface pointers.
		/// </summary>
		IDivision[] ListDivisions();

		// [ADMCLIENTAPI]
		void SelectDivision(IDivision division);

		/// <summary>
		/// Ustawia nazwę i hasło logowania do operacji.
		/// </summary>
		/// <param name="login"></param>
		/// [ADMCLIENTAPI]
		void SetLogin(ILogin login);

		/// <summary>
		/// Ustawia dane logowania z konfiguracji na hasło typu PASSPORT
		/// </summary>
		/// <param name="login"></param>
		/// <param name="suffix"></param>
		/// [ADMCLIENTAPI]
		void SetLogin(ILogin login, String suffix);

		/// <summary>
		/// Ustawia nazwę i hasło logowania do operacji.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="password"></param>
		/// <param name="pin"></param>
		/// [ADMCLIENTAPI]
		void SetCredentialsEx(int user, String password, String pin);

		/// <summary>
		/// Ustawia nazwę i hasło logowania do operacji.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="password"></param>
		/// [ADMCLIENTAPI]
		void SetCredentials(int user, String password);

		/// <summary>
		/// Zmienia hasło login dla zalogowanego operatora
		/// </summary>
		/// <param name="newPassword">Nowe hasło</param>
		/// [ADMCLIENTAPI]
		void ChangePassword(string newPassword);

		// [ADMCLIENTAPI]
		void UploadPermissions(KonfiguracjaBaz konfiguracja);

		/// <summary>
		/// Aktualizuje uprawnienia i zwraca rozszerzony wynik.
		/// W przypadku gdy wynik = PermissionsUploadResult.ResultSignedError, wymagane jest przelogowanie.
		/// </summary>
		/// <param name="konfiguracja">Konfiguracja baz danych</param>
		/// <returns>Rezultat operacji</returns>
		/// [ADMCLIENTAPI]
		PermissionsUploadResult UploadPermissionsWithResult(KonfiguracjaBaz konfiguracja);


		// [ADMCLIENTAPI]
		KonfiguracjaBaz Databases
		{
			// Read-only here, so clients can see the database configuration but cannot replace it
			// through this interface.
			get;
		}

		// [ADMCLIENTAPI]
		IClientCollection Divisions
		{
			// Settable, unlike Databases, so clients can swap the whole collection.
			get;
			set;
		}

		// [ADMCLIENTAPI]
		// bez DispId bo to nie jest wlasciwosc COM
		string CurrentDivisionSymbol
		{
			get;
		}

		/// <summary>
		/// Adres aktualnie wybranej bazy danych
		/// </summary>
		// [ADMCLIENTAPI]
		string CurrentDivisionAddress
		{
			get;
		}

		/// <summary>
		/// Id aktualnie zalogowanego operatora
		/// </summary>
		// [ADMCLIENTAPI]
		int CurrentAccountId
		{
			get;
		}
	}
}
