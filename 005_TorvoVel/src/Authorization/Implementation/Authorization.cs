using System;

namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Informacje o autoryzacji
	/// </summary>
	public class Authorization : IAuthorization
	{
		/// <summary>
		/// Unikatowy numer autoryzacji
		/// </summary>
		public int? Id { get; set; }

		/// <summary>
		/// Login konta
		/// </summary>
		public string Login { get; set; }

		/// <summary>
		/// Hasło konta
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Klucz dostępowy
		/// </summary>
		public string ApiKey { get; set; }

		/// <summary>
		/// Adres URL dostępu do API
		/// </summary>
		public string ApiUrl { get; set; }

		/// <summary>
		/// Adres URL dostępu do API sandbox
		/// </summary>
		public string ApiUrlSandbox { get; set; }

		/// <summary>
		/// Czy używać imitacji serwera Allegro
		/// </summary>
		public bool? AllegroUseMook { get; set; }

		/// <summary>
		/// Czy używać usługi testowej Allegro
		/// </summary>
		public bool? Sandbox { get; set; }

		/// <summary>
		/// Definiuje rodzaj integracji, identyfikator ze słownika
		/// </summary>
		public int? IntegrationType { get; set; }

		/// <summary>
		/// Definiuje numer integracji
		/// </summary>
		public int IntegrationId { get; set; }

		/// <summary>
		/// Od kiedy integracja jest aktywna
		/// </summary>
		public DateTime? IntegrationStartDate { get; set; }


		/// <summary>
		/// REST Api włączone
		/// </summary>
		public bool? RestApi_Enabled { get; set; }

		/// <summary>
		/// REST Api ClientId
		/// </summary>
		public string RestApi_ClientId { get; set; }

		/// <summary>
		/// REST Api ClientSecret
		/// </summary>
		public string RestApi_ClientSecret { get; set; }

		/// <summary>
		/// REST Api RedirectUri
		/// </summary>
		public string RestApi_RedirectUri { get; set; }

		/// <summary>
		/// REST Api datetime wygaśnięcia tokenu
		/// </summary>
		public DateTime? RestApi_TokenExpiresDate { get; set; }

		/// <summary>
		/// REST Api datetime wygaśnięcia autoryzacji
		/// </summary>
		public DateTime? RestApi_AuthorizationExpiresDate { get; set; }

		/// <summary>
		/// REST Api klucz dostępu
		/// </summary>
		public string RestApi_ApiKey { get; set; }

		/// <summary>
		/// REST Api token
		/// </summary>
		public string RestApi_Token { get; set; }

		/// <summary>
		/// Shop Payment Api Kod kraju ISO alpha-2
		/// </summary>
		public string CountryCode { get; set; }

		/// <summary>
		/// Shop Payment Api Kod języka
		/// </summary>
		public string LanguageCode { get; set; }

		/// <summary>
		/// Shop Payment Api Signature
		/// </summary>
		public string ShopPaymentApi_Signature { get; set; }

		/// <summary>
		/// Shop Payment Api Password
		/// </summary>
		public string ShopPaymentApi_Password { get; set; }

		/// <summary>
		/// Shop Payment Api Username
		/// </summary>
		public string ShopPaymentApi_Username { get; set; }

		/// <summary>
		/// Shop Payment Api Email
		/// </summary>
		public string ShopPaymentApi_Email { get; set; }

		/// <summary>
		/// Authentication Service Fid - Prestashop
		/// </summary>
		public string MasterFid { get; set; }

		/// <summary>
		/// Authentication Service Account Name Fid - Prestashop
		/// </summary>
		public string AccountName { get; set; }

		/// <summary>
		/// Authentication Service MarketplaceId Fid - Prestashop
		/// </summary>
		public int? MarketplaceCountryId { get; set; }

		/// <summary>
		/// Authentication Service Marketplace Fid - Prestashop
		/// </summary>
		public string Marketplace { get; set; }

		/// <summary>
		/// Login konta FTP
		/// </summary>
		public string FTP_Login { get; set; }

		/// <summary>
		/// Hasło konta FTP
		/// </summary>
		public string FTP_Password { get; set; }

		/// <summary>
		/// Serwer FTP
		/// </summary>
		public string FTP_Server { get; set; }

		/// <summary>
		/// Ścieżka dostępu do katalogu z plikami z danymi
		/// </summary>
		public string FTP_Path { get; set; }

		/// <summary>
		/// Ścieżka dostępu do katalogu z plikami wyjściowymi
		/// </summary>
		public string FTP_PathOut { get; set; }

		/// <summary>
		/// Organizacja
		/// </summary>
		public int? OrganizationId { get; set; }

		/// <summary>
		/// Amazon Seller Id
		/// </summary>
		public string SellerId { get; set; }

		/// <summary>
		/// Amazon Order Fulfillment Channel
		/// </summary>
		public int? OrderFulFillmentChanel { get; set; }

		/// <summary>
		/// Amazon Marketplace Id
		/// </summary>
		public string MarketplaceId { get; set; }

		/// <summary>
		/// Amazon Language Id
		/// </summary>
		public string LanguageId { get; set; }

		/// <summary>
		/// Amazon Currency Id
		/// </summary>
		public string CurrencyId { get; set; }

		/// <summary>
		/// Amazon Store Id
		/// </summary>
		public string StoreId { get; set; }
	}
}
