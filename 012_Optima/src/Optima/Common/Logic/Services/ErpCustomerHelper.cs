using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using System.Runtime.InteropServices;
using System.Text;

namespace Optima.Common.Logic.Services
{
	/// <summary>
	/// Klasa pomocnicza do obsługi parametrów klienta.
	/// </summary>
	public class ErpCustomerHelper
	{
		private readonly IOptimaContext _context;
		private readonly ConfigParametersHelper _configHelper;
		private string _loginHash = string.Empty;

		/// <summary>
		/// Konstruktor klasy ErpCustomerHelper.
		/// </summary>
		/// <param name="context">Kontekst programu.</param>
		public ErpCustomerHelper(IOptimaContext context)
		{
			_context = context;
			_configHelper = new ConfigParametersHelper(context);
		}

		/// <summary>
		/// Zwraca id klienta.
		/// </summary>
		public int CustomerID
		{
			get
			{
				// A missing or non-numeric identifier yields 0, so callers cannot tell "not set"
				// from "invalid".
				string cid = CustomerId;
				if (cid.IsNullOrEmpty())
				{
					return 0;
				}
				int result;
				if (int.TryParse(cid, out result))
				{
					return result;
				}
				return 0;
			}
		}

		/// <summary>
		/// Zwraca PIN klienta.
		/// </summary>
		public int CustomerPIN
		{
			get
			{
				string pin = CustomerPin;
				if (pin.IsNullOrEmpty())
				{
					return 0;
				}
				int result;
				if (int.TryParse(pin, out result))
				{
					return result;
				}
				return 0;
			}
		}

		/// <summary>
		/// Zwraca identyfikator klienta.
		/// </summary>
		public string CustomerId
		{
			get
			{
				// The value is read from configuration only when LoginData.CIV is set; otherwise
				// the result is empty.
				if (_context.LoginData.CIV)
					return _configHelper.GetConfigValue("CIVKlientID");

				return string.Empty;
			}
		}

		/// <summary>
		/// Zwraca PIN klienta.
		/// </summary>
		public string CustomerPin
		{
			get
			{
				if (_context.LoginData.CIV)
					return _configHelper.GetConfigValue("CIVKlientPIN");

				return string.Empty;
			}
		}

		public bool ePracownikModelUslugowy =>
			_configHelper.GetConfigValue("ePracownikModelUslugowy") == "1";
		public string ePracownikModelUslugowyHash =>
			_configHelper.GetConfigValue("ePracownikModelUslugowyHash");
		public string ePracownikOperatorId =>
			_configHelper.GetConfigValue("OperatorDlaZapisowZEpracownika");

		/// <summary>
		/// Zwraca skrót zakodowanych parametrów (customerId, pin, kluczHasp).
		/// </summary>
		public string LoginHash
		{
			get
			{
				// When CIV is set the cached hash is cleared and an empty string is returned.
				// Otherwise the hash is generated once and reused until it would be empty again.
				if (_context.LoginData.CIV)
				{
					_loginHash = string.Empty;
				}
				else if (_loginHash.IsNullOrEmpty())
				{
					_loginHash = GetLoginHash();
				}
				return _loginHash;
			}
		}

		/// <summary>
		/// Wskazuje czy uruchomiono demo.
		/// </summary>
		public bool Demo
		{
			get
			{
				var hasp = _context.OptimaAccess.Application.HASPKeyNumberEx;
				// A key number of "0" or an empty value both count as demo.
				return hasp == "0" || hasp.IsNullOrEmpty();
			}
		}

		/// <summary>
		/// Zwraca NIP klienta.
		/// </summary>
		public string CustomerNIP
		{
			get
			{
				return _context.ConfigAccess.GetValue("FirmaNIP");
			}
		}

		/// <summary>
		/// Zwraca numer klucza wirtualnego.
		/// </summary>
		public string NumerKluczaWirtualnego
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Zwraca guid biezącej bazy konfiguracyjnej.
		/// </summary>
		public string GuidBazyKonfiguracyjnej
		{
			get
			{
				if (_context == null)
				{
					return string.Empty;
				}
				return SqlQueryString("SELECT SYK_Wartosc FROM CDN.KonfigCDN WHERE SYK_ID=1004");
			}
		}

		/// <summary>
		/// Zwraca guid biezącej bazy firmowej.
		/// </summary>
		public string GuidBazyFirmowej
		{
			get
			{
				if (_context == null)
				{
					return string.Empty;
				}
				// The firm id is concatenated straight into the SQL text.
				return SqlQueryString("SELECT Baz_GUID FROM CDN.Bazy WHERE Baz_Bazid = " + _context.LoginData.Login.Firm.ID);
			}
		}

		public int TrybPracyProgramu
		{
			get
			{
				var ctx = _context as OptimaContext;
				if (ctx != null)
				{
					// The return value is 3 for Altum cooperation, 2 for XL and 1 otherwise. Altum
					// is checked first, so it wins when both flags are set.
					if (ctx.ConfigService.WspolpracaZAltum)
						return 3;
					if (ctx.ConfigService.WspolpracaZXL)
						return 2;
				}
				return 1;
			}
		}

		public string OptimaWersja
		{
			get
			{
				if (_context == null)
				{
					return string.Empty;
				}
				return SqlQueryString("SELECT SYK_Wartosc FROM CDN.KonfigCDN WHERE SYK_ID=3");
			}
		}

		private string SqlQueryString(string sqlQuery)
		{
			if (_context != null)
			{
				// The cast throws if the context is some other IOptimaContext implementation.
				var dataContext = ((OptimaContext)_context).Data;
				if (dataContext != null)
				{
					return dataContext.SqlUtils.GetSqlString(sqlQuery, true);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Zwraca hash kodujący parametry połączenia z serwisem CIV (identyfikator klienta, pin, itd.).
		/// </summary>
		private string GetLoginHash()
		{
			string hasp = _context.OptimaAccess.Application.HASPKeyNumberEx;
			// The hash is produced only when the key state is Ok; any other state raises
			// LicenseMissingError.
			if ((Optima.Common.Licensing.HASPKeyState)_context.OptimaAccess.Application.HASPKeyState != Optima.Common.Licensing.HASPKeyState.Ok)
			{
				throw new OptimaMessageException(OptimaMessageId.LicenseMissingError);
			}
			return GenerujLoginHash(hasp);
		}

		/// <summary>
		/// Deklaracja funkcji GenGuid z biblioteki cdnlib.dll.
		/// </summary>
		[DllImport("cdnlib.dll", EntryPoint = "GenGuid")]
		static extern void Generate([MarshalAs(UnmanagedType.BStr)] string clientKeyNumber, [MarshalAs(UnmanagedType.LPStr)] StringBuilder g);

		/// <summary>
		/// Generuje hash logowania.
		/// </summary>
		private string GenerujLoginHash(string clientKeyNumber)
		{
			// The native function writes into this buffer, so it is sized to 40 characters before
			// the call.
			StringBuilder sb = new StringBuilder(40);
			Generate(clientKeyNumber, sb);
			return sb.ToString();
		}
	}
}
