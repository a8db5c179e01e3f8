/*
 * Implements the Citi variant of the bank-service helpers and keeps a cache of Citi session tokens
 * in the shared OptimaContext.Instance.KasaBank.CitiLogins list. SaveSessionFromResponse stores a
 * returned token through AddOrUpdateCitiLogin, GetValidCitiToken looks one up for reuse, and
 * SetCitiLoginAsDisposed clears it. Entries are matched on endpoint address, client ID and secret
 * key. SetBnkLoginData fills a LoginData from the account's bank certificates and prompts through
 * the supplied handlers for any certificate the bank record lacks.
 */
using System;
using OP_KASBOLib;
using BnkService;
using BnkService.Citi;
using Optima.Common;
using Optima.Common.Logic.Resources;
using Optima.Common.Logic.CashAndBank.BnkServices;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class CitiConnectTools : IBnkServicesTools
	{
		public BnkServiceID BnkServiceID
		{
			get { return BnkServiceID.Citi; }
		}

		/// <summary>
		/// Both status-description methods delegate unchanged to the passed service, so Citi adds
		/// no mapping of its own.
		/// </summary>
		public string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
		}

		public string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
		}

		public static void SaveSessionFromResponse(RequestBase _requestBase, Session _bnkSession)
		{
			// A null or empty token is not cached, so a response without a session leaves the list
			// unchanged.
			if (!string.IsNullOrEmpty(_bnkSession.Token))
			{
				AddOrUpdateCitiLogin(new CitiLoginData(_requestBase.EndpointAddress, _requestBase.LoginData, _bnkSession.Token));
			}
		}

		/// <summary>
		/// Returns the token of the first valid entry whose endpoint, client ID and secret key all
		/// match exactly, or null when none does. An entry whose token was cleared by
		/// SetCitiLoginAsDisposed still matches here and yields null.
		/// </summary>
		public static string GetValidCitiToken(string _endpointAddress, string _clientID, string _secretKey)
		{
			foreach (CitiLoginData lg in OptimaContext.Instance.KasaBank.CitiLogins)
			{
				if (lg.valid && lg.endpointAddress == _endpointAddress && lg.clientID == _clientID && lg.secretKey == _secretKey)
				{
					return lg.Token;
				}
			}

			return null;
		}

		/// <summary>
		/// Upserts by the same three-part key as GetValidCitiToken. A matching valid entry only has
		/// its token replaced and the passed object is discarded; otherwise the passed object is
		/// appended. Entries with valid false are skipped, so a new entry is added beside an
		/// invalidated one with the same key.
		/// </summary>
		public static void AddOrUpdateCitiLogin(CitiLoginData _citiLoginData)
		{
			foreach (CitiLoginData lg in OptimaContext.Instance.KasaBank.CitiLogins)
			{
				if (lg.valid && lg.endpointAddress == _citiLoginData.endpointAddress && lg.clientID == _citiLoginData.clientID && lg.secretKey == _citiLoginData.secretKey)
				{
					lg.Token = _citiLoginData.Token;
					return;
				}
			}

			OptimaContext.Instance.KasaBank.CitiLogins.Add(_citiLoginData);
		}

		/// <summary>
		/// Clearing the token makes the entry's disposed property true, so its Dispose no longer
		/// logs out; the entry stays in the list with its valid flag unchanged.
		/// </summary>
		public static void SetCitiLoginAsDisposed(string _endpointAddress, string _clientID, string _secretKey, string _sessionToken)
		{
			CitiLoginData lg = GetCitiLogin(_endpointAddress, _clientID, _secretKey, _sessionToken);

			if (lg != null)
			{
				lg.Token = null;
			}
		}

		/// <summary>
		/// Unlike the other lookups this ignores valid and also requires the token to match, so it
		/// finds the entry that owns one specific session.
		/// </summary>
		private static CitiLoginData GetCitiLogin(string _endpointAddress, string _clientID, string _secretKey, string _sessionToken)
		{
			foreach (CitiLoginData lg in OptimaContext.Instance.KasaBank.CitiLogins)
			{
				if (lg.endpointAddress == _endpointAddress && lg.clientID == _clientID && lg.secretKey == _secretKey && lg.Token == _sessionToken)
				{
					return lg;
				}
			}

			return null;
		}

		/// <summary>
		/// Picks certificates from the account's bank by operation type; when several share a type,
		/// the last one in the list wins. Any that is still empty afterwards is requested from the
		/// user: thumbprints come from the certificate store, and the encryption and
		/// signature-verification contents come from a file. Each prompt is formatted with the
		/// account's Akronim.
		/// </summary>
		public static bool SetBnkLoginData(OptimaContext _context, OP_KASBOLib.IRachunek _rachunek, Optima.Common.Logic.SelectCertificateThumbprintFromCertStoreDelegate selectCertificateThumbprintFromCertStoreHandler, Optima.Common.Logic.SelectCertificateFilePathDelegate selectCertificateFilePathHandler, ref BnkService.LoginData _loginData)
		{
			string cmnCertThumbprint = string.Empty, signCertThumbprint = string.Empty, encryptCertContent = string.Empty, decryptCertThumbprint = string.Empty, verifySignatureCertContent = string.Empty;

			if (_rachunek != null && _rachunek.Bank != null && _rachunek.Bank.Certyfikaty != null)
			{
				foreach (BankCertyfikat cert in _rachunek.Bank.Certyfikaty)
				{
					if (cert.TypOperacji == (int)Optima.Common.Enums.TypOperacjiCertyfikatu.SSL)
					{
						cmnCertThumbprint = cert.Thumbprint;
					}
					else if (cert.TypOperacji == (int)Optima.Common.Enums.TypOperacjiCertyfikatu.CitiClientSignAndDecrypt)
					{
						// Signing and decrypting share one certificate, so both thumbprints are
						// set together.
						decryptCertThumbprint = signCertThumbprint = cert.Thumbprint;
					}
					else if (cert.TypOperacji == (int)Optima.Common.Enums.TypOperacjiCertyfikatu.CitiBankEncrypt)
					{
						encryptCertContent = cert.Content;
					}
					else if (cert.TypOperacji == (int)Optima.Common.Enums.TypOperacjiCertyfikatu.CitiBankVerifySignature)
					{
						verifySignatureCertContent = cert.Content;
					}
				}
			}

			string akronim = string.Empty;
      
			if (_rachunek != null)
			{
				akronim = _rachunek.Akronim;
			}

      if (String.IsNullOrEmpty(cmnCertThumbprint))
      {
        string message;
				cmnCertThumbprint = ComponentsCommonTools.WybierzCertyfikatZMagazynu(_context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertKomunikacyjnyDlaRejestru, akronim), selectCertificateThumbprintFromCertStoreHandler, out message); 
      }

      if (String.IsNullOrEmpty(signCertThumbprint))
			{
        string message;
				signCertThumbprint = ComponentsCommonTools.WybierzCertyfikatZMagazynu(_context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertCitiClientSignAndDecryptDlaRejestru, akronim), selectCertificateThumbprintFromCertStoreHandler, out message);
				// Keeps the decrypt thumbprint equal to the sign thumbprint, as the loop above
				// does.
				decryptCertThumbprint = signCertThumbprint;
			}
		
			if (String.IsNullOrEmpty(encryptCertContent))
			{
        string message;
				ComponentsCommonTools.WybierzCertyfikatZPliku(_context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertCitiBankEncryptDlaRejestru, akronim), selectCertificateFilePathHandler, out encryptCertContent, out message);
			}
			
			if (string.IsNullOrEmpty(verifySignatureCertContent))
			{
        string message;
				ComponentsCommonTools.WybierzCertyfikatZPliku(_context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertCitiBankVerifySignatureDlaRejestru, akronim), selectCertificateFilePathHandler, out verifySignatureCertContent, out message);
			}
			
		  _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
			
			// ClientID and Password come from the bank's CDC client ID and secret key;
			// CitiLoginData later reads them back as clientID and secretKey for its cache key.
			_loginData.ClientID = _rachunek.Bank.CDCClientID;
			_loginData.Password = _rachunek.Bank.CDCSecretKey;
			_loginData.SSLCertificateThumbprint = cmnCertThumbprint;
			_loginData.SignCertificateThumbprint = signCertThumbprint;
			_loginData.EncryptCertificateContent = encryptCertContent;
			_loginData.DecryptCertificateThumbprint = decryptCertThumbprint;
			_loginData.VerifySignatureCertificateContent = verifySignatureCertContent;

			return true;
		}
				
	}
}
