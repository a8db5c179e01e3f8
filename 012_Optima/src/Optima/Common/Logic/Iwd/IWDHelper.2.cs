/*
 * Static helper for IWD exchange. It reads exchange settings from SQL and configuration, and runs
 * automatic import and export through a COM object: the public entry points call
 * PerformAutomaticAction, which calls PrepareComObjectForAutomaticAction and then
 * ExportOrImportPR. GetPartnerData builds a request from office, registry and HASP key data and
 * sends it to a SOAP service. The admin-credential methods share static state that
 * CheckIwdPassword fills, so it must run before CheckIwdRights;
 * ChangeCurrentDBSettingAndSaveIWDSettingsToServer calls it first. SaveIwdPassword and
 * ReadSavedIwdPassword form a config round trip.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Win32;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Enums;
using Optima.Common.Logic.IWDService;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.IWD
{
	public static class IWDHelper
	{
		/// <summary>
		/// Configuration key under which the password is stored as a base64 secure-string form.
		/// </summary>
		private const string IwdPasswordConfigItem = "IwdPassword";

		/// <summary>
		/// Shared by IwdDepartment and GetOfficeData, so both report the same division symbol.
		/// </summary>
		private const string CurrentDivisionSymbolSql = "SELECT KTx_Value FROM CDN.KonfigText WHERE KTx_Key = 'ADE.CurrentDivision.Symbol'";

		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(IWDHelper));

		/// <summary>
		/// Static state written by CheckIwdPassword and read by CheckIwdRights and the settings
		/// upload; every caller shares it, so the latest CheckIwdPassword call decides the context
		/// and session used.
		/// </summary>
		private static OptimaContext m_optimaContext;
		private static CDNBase.IAdoSession m_cdnBaseSession;
		/// <summary>
		/// Created once by InitAdmin and then reused, so it keeps the login it was given at
		/// creation even when a later context differs.
		/// </summary>
		private static AdeClient.IAdmin m_Admin;
		private static int m_AccountId;
		private static AccountState _currentState;
		/// <summary>
		/// Once true, it stays true, and CheckIwdRights stops calling SetCredentials.
		/// </summary>
		private static bool m_IwdAdminSetsCredentials;

		[DllImport("cdnlib.dll", EntryPoint = "GenGuid")]
		private static extern void GenGuid([MarshalAs(UnmanagedType.BStr)] string _keyNumber, [MarshalAs(UnmanagedType.LPStr)] StringBuilder _guid);

		private static AccountState CurrentState
		{
			get { return _currentState; }
			set { _currentState = value; }
		}

		/// <summary>
		/// Any positive PrRozpStatusServer value counts as activated; zero or negative does not.
		/// </summary>
		public static bool IwdOnServerActivated(OptimaContext _optimaContext)
		{
			return _optimaContext.ConfigAccess.GetIntValue("PrRozpStatusServer") > 0;
		}

		public static string IwdDepartment(OptimaContext _optimaContext)
		{
			return _optimaContext.Data.SqlUtils.GetSqlString(CurrentDivisionSymbolSql, true);
		}

		/// <summary>
		/// With a guid, the database id is looked up; otherwise the current company is used. No
		/// config row gives false; only the first row is read, and a null UKn_Aplikacja counts as
		/// 0, so true needs exactly TypWymiany 3 and Aplikacja 1.
		/// </summary>
		public static bool IsIwdForThisDbConfigured(OptimaContext _optimaContext, string _dbGuid = null)
		{
			int dbID = !string.IsNullOrEmpty(_dbGuid) ? AccountOfficeHelper.GetDbIDByGuid(_optimaContext, _dbGuid) : _optimaContext.LoginData.CompanyId;
			SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@bazID", dbID) };
			DataTable config = _optimaContext.Data.SqlUtils.GetSqlDataTable("SELECT UKn_TypWymiany, UKn_Aplikacja = IsNull(UKn_Aplikacja, 0) FROM cdn.UWDKonfig WHERE UKn_BazID = @bazID", true, parameters);
			if (config.Rows.Count == 0)
			{
				return false;
			}

			int typWymiany = Convert.ToInt32(config.Rows[0]["UKn_TypWymiany"]);
			int aplikacja = Convert.ToInt32(config.Rows[0]["UKn_Aplikacja"]);
			return typWymiany == 3 && aplikacja == 1;
		}

		public static bool WillAutoExportOBD(OptimaContext _optimaContext)
		{
			// The && skips CheckObdBeforeExport, and so the session and COM setup, whenever
			// PRPrzenosOBD is 0.
			return _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD") != 0 && CheckObdBeforeExport(_optimaContext);
		}

		private static bool CheckObdBeforeExport(OptimaContext _optimaContext)
		{
			// Builds a full (not only-new), non-month-closing export object for the current
			// company just to ask it; the session is disposed on both the null and the normal
			// path.
			CDNBase.IAdoSession session = _optimaContext.OptimaAccess.LoginInfo.CreateSession();
			OP_IMPEXPLib.IOffLineExpImp offLineExpImp = PrepareComObjectForAutomaticAction(ImportExportType.Export, false, false, null, _optimaContext, session);
			if (offLineExpImp == null)
			{
				if (session != null)
				{
					session.Dispose();
				}
				return false;
			}

			bool result = offLineExpImp.CheckOBDBeforeExport() != 0;
			if (session != null)
			{
				session.Dispose();
			}
			return result;
		}

		public static void AutomaticExport(bool _allItems, OptimaContext _optimaContext, bool _tylkoZamkniecieMiesiaca = false, bool _noScreenLog = false)
		{
			PerformAutomaticAction(ImportExportType.Export, _allItems, _tylkoZamkniecieMiesiaca, null, _optimaContext, _noScreenLog);
		}

		/// <summary>
		/// Month-closing export of the client database named by the guid; the guid selects both the
		/// dbID and the source of typBazy in PrepareComObjectForAutomaticAction.
		/// </summary>
		public static void ExportZamkniecieMiesiaca(string _clientDbGuid, OptimaContext _optimaContext)
		{
			PerformAutomaticAction(ImportExportType.Export, false, true, _clientDbGuid, _optimaContext, false);
		}

		public static void AutomaticImport(bool _onlyNew, OptimaContext _optimaContext, bool _tylkoZamkniecieMiesiaca = false)
		{
			PerformAutomaticAction(ImportExportType.Import, _onlyNew, _tylkoZamkniecieMiesiaca, null, _optimaContext, false);
		}

		public static IwdApplicationID GetIwdApplicationId(OptimaContext _optimaContext, int _dbID = 0)
		{
			// A _dbID of 0 means the session's own firm id. The stored Aplikacja integer is cast
			// to the enum as it is.
			CDNBase.IAdoSession session = _optimaContext.OptimaAccess.CreateSession();
			int applicationId = ((OP_IMPEXPLib.IKonfBazy)session.CreateObject("CDN.KonfiguracjaBaz", "UKn_BazID=" + (_dbID != 0 ? _dbID : session.Login.Firm.ID).ToString())).Aplikacja;
			if (session != null)
			{
				session.Dispose();
			}
			return (IwdApplicationID)applicationId;
		}

		private static void PerformAutomaticAction(ImportExportType _importExportType, bool _onlyNew, bool _tylkoZamkniecieMiesiaca, string _dbGuid, OptimaContext _optimaContext, bool _noScreenLog)
		{
			// This session is disposed inside the progress callback, or after the action on the
			// no-screen-log path. It is not disposed on the early return.
			m_Log.Debug("PerformAutomaticAction - START for _importExportType = " + _importExportType.ToString() + ", _tylkoZamkniecieMiesiaca = " + _tylkoZamkniecieMiesiaca.ToString() + ", _dbGuid = " + _dbGuid);
			// With screen logging, the work is wrapped in a callback registered by Advise before
			// OpenProgress is called, and this method returns without running it itself; without
			// screen logging, the work runs inline and the session is disposed in finally.
			IProgressEvents progressEvents = _optimaContext.LogManager.StartProgressEvents();
			CDNBase.ILogin login = _optimaContext.OptimaAccess.LoginInfo;
			CDNBase.IAdoSession session = login.CreateSession();
			OP_IMPEXPLib.IOffLineExpImp offLineExpImp = PrepareComObjectForAutomaticAction(_importExportType, _onlyNew, _tylkoZamkniecieMiesiaca, _dbGuid, _optimaContext, session);
			if (offLineExpImp == null)
			{
				return;
			}

			if (!_noScreenLog)
			{
				((ILogBase<IProgressEvents>)progressEvents).Advise(p =>
				{
					// The progress sink is attached only for the duration of the run; the finally
					// detaches it even when the import or export throws.
					offLineExpImp.AdviseProgress(progressEvents);
					try
					{
						ExportOrImportPR(_importExportType, offLineExpImp);
					}
					finally
					{
						offLineExpImp.UnAdviseProgress();
					}

					if (session != null)
					{
						session.Dispose();
					}
				});
				_optimaContext.LogManager.OpenProgress(progressEvents);
				return;
			}

			try
			{
				ExportOrImportPR(_importExportType, offLineExpImp);
			}
			finally
			{
				if (session != null)
				{
					session.Dispose();
				}
			}
		}

		private static void ExportOrImportPR(ImportExportType _importExportType, OP_IMPEXPLib.IOffLineExpImp _offLineExpImp)
		{
			m_Log.Debug("ExportOrImportPR - START for _importExportType = " + _importExportType.ToString());
			// WithServer is set to 1 before every run, then the type picks Eksport or Import.
			_offLineExpImp.WithServer = 1;
			if (_importExportType == ImportExportType.Export)
			{
				_offLineExpImp.Eksport();
			}
			else
			{
				_offLineExpImp.Import();
			}
			m_Log.Debug("ExportOrImportPR - END");
		}

		private static OP_IMPEXPLib.IOffLineExpImp PrepareComObjectForAutomaticAction(ImportExportType _importExportType, bool _onlyNew, bool _tylkoZamkniecieMiesiaca, string _dbGuid, OptimaContext _optimaContext, CDNBase.IAdoSession _session)
		{
			m_Log.Debug("PrepareComObjectForAutomaticAction - START for _importExportType = " + _importExportType.ToString() + ", _tylkoZamkniecieMiesiaca = " + _tylkoZamkniecieMiesiaca.ToString() + ", _dbGuid = " + _dbGuid);
			// The current company is the default; only a month-closing call that has a guid
			// switches to the client database.
			int dbID = _optimaContext.LoginData.CompanyId;
			if (_tylkoZamkniecieMiesiaca && !string.IsNullOrEmpty(_dbGuid))
			{
				dbID = AccountOfficeHelper.GetDbIDByGuid(_optimaContext, _dbGuid);
				m_Log.Debug(string.Format("dbID = {0}", dbID));
			}

			int typBazy = 0;
			IwdApplicationID applicationID = IwdApplicationID.Brak;
			// The application id is read only for export. Import starts from Brak and is resolved
			// before the items are chosen.
			if (_importExportType == ImportExportType.Export)
			{
				applicationID = GetIwdApplicationId(_optimaContext, dbID);
			}
			m_Log.Debug("applicationID = " + applicationID.ToString());

			// For a client month closing, typBazy comes from the client database's cdn.Firma row
			// 1470 through the cross-database prefix; otherwise it comes from the PracaRozproszona
			// config value.
			if (_tylkoZamkniecieMiesiaca && !string.IsNullOrEmpty(_dbGuid))
			{
				string clientDbAccess = AccountOfficeHelper.ComputeSqlAccessToClientDB(_optimaContext, _dbGuid);
				typBazy = _optimaContext.Data.SqlUtils.GetSqlInt("SELECT Fir_Wartosc FROM " + clientDbAccess + "cdn.Firma WHERE Fir_Numer = 1470", false);
			}
			else
			{
				typBazy = _optimaContext.ConfigAccess.GetIntValue("PracaRozproszona");
			}
			m_Log.Debug(string.Format("applicationID typBazy = {0}", typBazy));

			OP_IMPEXPLib.IOffLineExpImp rOffLineExpImp = null;
			OP_IMPEXPLib.IExpImpConfig rExpImpCfg = null;
			// A COM error here is logged and shown but not rethrown; if CDN.OffLineExpImp was not
			// yet created, the null check below returns null.
			try
			{
				m_Log.Debug("Creating CDN.ExpImpConfig object...");
				rExpImpCfg = (OP_IMPEXPLib.IExpImpConfig)_session.CreateObjectEx("CDN.ExpImpConfig", "", "");
				if (!string.IsNullOrEmpty(_dbGuid))
				{
					m_Log.Debug("Setting rExpImpCfg.ClientDB_GUID to " + _dbGuid);
					rExpImpCfg.ClientDB_GUID = _dbGuid;
				}

				rOffLineExpImp = (OP_IMPEXPLib.IOffLineExpImp)_session.CreateObjectEx("CDN.OffLineExpImp", "", "");
				rOffLineExpImp.ExpImpCfg = (OP_IMPEXPLib.ExpImpConfig)rExpImpCfg;
				rExpImpCfg.TypBazy = typBazy;
				rExpImpCfg.WithLog = 1;
			}
			catch (COMException ex)
			{
				m_Log.Error("Error creating or setting CDN.ExpImpConfig object.", ex);
				_optimaContext.MessageShower.ShowMessage(ex);
			}

			// An unexpected typBazy only produces a message; preparation still continues.
			if (typBazy != 2 && typBazy != 3)
			{
				_optimaContext.MessageShower.ShowMessage(OptimaMessageId.CfgUWD_NiepoprawnyTypBazy);
			}

			if (rOffLineExpImp == null)
			{
				m_Log.Info("rOffLineExpImp == null, returning...");
				return null;
			}

			m_Log.Debug("Setting CDN.ExpImpConfig object...");
			rExpImpCfg.SetDefaultDestination();
			m_Log.Debug("After rExpImpCfg.SetDefaultDestination()");
			// The date filter is off, so the start and end dates are only placeholders. OnlyNew
			// becomes 1 or 0, and InitDoc runs after all settings are in place.
			rExpImpCfg.WithDate = 0;
			rExpImpCfg.StartDate = DateTime.Now;
			rExpImpCfg.EndDate = DateTime.Now;
			rExpImpCfg.FileName = "";
			rExpImpCfg.OnlyNew = Convert.ToInt32(_onlyNew);
			rExpImpCfg.OBD = _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD");
			rOffLineExpImp.InitDoc();

			// An import resolves the application id here, before the items are chosen.
			if ((int)applicationID == 0)
			{
				applicationID = GetIwdApplicationId(_optimaContext, dbID);
			}

			// Month closing skips item selection entirely. Example: an XTMBR export sets only
			// items 9, 34 and 35; a non-XTMBR export sets items 0 through 33; an XTMBR import sets
			// 0 through 35.
			if (!_tylkoZamkniecieMiesiaca)
			{
				if (_importExportType == ImportExportType.Export && applicationID == IwdApplicationID.XTMBR)
				{
					rOffLineExpImp.SetItem(9, 1);
					rOffLineExpImp.SetItem(34, 1);
					rOffLineExpImp.SetItem(35, 1);
				}
				else
				{
					for (int item = 0; item <= 33; item++)
					{
						rOffLineExpImp.SetItem(item, 1);
					}

					if (applicationID == IwdApplicationID.XTMBR)
					{
						rOffLineExpImp.SetItem(34, 1);
						rOffLineExpImp.SetItem(35, 1);
					}
				}
			}

			// For a month-closing import the id is still Brak, which is 0, so it is fetched here to decide whether
			// month closing applies.
			IwdApplicationID applicationForMonthClosing = applicationID;
			if ((int)applicationForMonthClosing == 0)
			{
				applicationForMonthClosing = GetIwdApplicationId(_optimaContext, dbID);
			}

			// Item 58 depends only on the application being XTMBR, for month-closing and normal
			// runs alike.
			if (applicationForMonthClosing == IwdApplicationID.XTMBR)
			{
				m_Log.Debug("Setting rOffLineExpImp.SetItem(58, 1); //IT_ZAMKNIECIE_MIESIACA");
				// IT_ZAMKNIECIE_MIESIACA
				rOffLineExpImp.SetItem(58, 1);
			}

			// Item 59 is set on every prepared object.
			rOffLineExpImp.SetItem(59, 1);
			m_Log.Debug("PrepareComObjectForAutomaticAction - END");
			return rOffLineExpImp;
		}

		/// <summary>
		/// The out values start as false and empty. A gwarancja_brak child in the response sets
		/// _gwarancjaBrak and leaves the partner fields empty. Otherwise each child that is present
		/// is read, and the method returns true only when WymianaAktywowana is exactly the
		/// lowercase text "true".
		/// </summary>
		public static bool GetPartnerData(OptimaContext _optimaContext, out bool _gwarancjaBrak, out string _partnerID, out string _partnerEMail)
		{
			string biuroOddzial;
			string biuroPIN;
			string biuroNIP;
			int biuroKlientID;
			GetOfficeData(_optimaContext, out biuroOddzial, out biuroKlientID, out biuroPIN, out biuroNIP);
			string klientNIP = _optimaContext.OptimaAccess.GlobalVariables.PieczatkaNipE;
			_gwarancjaBrak = false;
			_partnerID = "";
			_partnerEMail = "";
			bool wymianaAktywowana = false;

			System.ServiceModel.Channels.CustomBinding binding = ZasobyOptimaExServices.CustomBinding;
			EndpointAddress address = new EndpointAddress("https://ws.vendor.example/zasobyoptimaex/IWD.asmx");
			WDSoapClient client = new WDSoapClient(binding, address);
			IsExchangeActivatedRequest request = CreateIsExchangeActivatedRequest(_optimaContext, biuroKlientID, biuroPIN, biuroNIP, biuroOddzial, klientNIP);
			// XPathSelectElement is given plain names, so it matches only direct children of the
			// response element.
			XElement response = client.CzyWymianaAktywna(request);

			if (response.XPathSelectElement("gwarancja_brak") != null)
			{
				_gwarancjaBrak = true;
			}
			else
			{
				XElement wymianaAktywowanaElement = response.XPathSelectElement("WymianaAktywowana");
				if (wymianaAktywowanaElement != null)
				{
					wymianaAktywowana = wymianaAktywowanaElement.Value == "true";
				}

				XElement klientIdElement = response.XPathSelectElement("KlientID");
				if (klientIdElement != null)
				{
					_partnerID = klientIdElement.Value;
				}

				XElement klientEmailElement = response.XPathSelectElement("KlientEmail");
				if (klientEmailElement != null)
				{
					_partnerEMail = klientEmailElement.Value;
				}
			}

			return wymianaAktywowana;
		}

		private static void GetOfficeData(OptimaContext _optimaContext, out string _biuroOddzial, out int _biuroKlientID, out string _biuroPIN, out string _biuroNIP)
		{
			// The division is always read; the office id, PIN and NIP are filled only in CIV mode,
			// and are 0 or empty otherwise.
			_biuroOddzial = _optimaContext.Data.SqlUtils.GetSqlString(CurrentDivisionSymbolSql, true);
			if (_optimaContext.OptimaAccess.CIV)
			{
				ReadCivLoginData(_optimaContext, out _biuroKlientID, out _biuroPIN, out _biuroNIP);
				return;
			}

			_biuroKlientID = 0;
			_biuroPIN = "";
			_biuroNIP = "";
		}

		/// <summary>
		/// The outputs are reset first, so a missing key or value leaves the defaults, even when
		/// CIV is false.
		/// </summary>
		private static void ReadCivLoginData(OptimaContext _optimaContext, out int _klientID, out string _pin, out string _nip)
		{
			_klientID = 0;
			_pin = "";
			_nip = "";
			if (!_optimaContext.OptimaAccess.CIV)
			{
				return;
			}

			RegistryKey loginKey = new RegistryHelper().OpenApplicationRegistryRootSubKey("Login");
			if (loginKey != null)
			{
				string value = loginKey.GetValue("ID") as string;
				if (!string.IsNullOrEmpty(value))
				{
					// Each registry value may hold several ';'-separated entries, and the first
					// non-empty one wins; for example, "12;;34" gives 12. A non-numeric ID makes
					// Convert.ToInt32 throw.
					string[] ids = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					_klientID = Convert.ToInt32(ids[0]);
				}

				value = loginKey.GetValue("PIN") as string;
				if (!string.IsNullOrEmpty(value))
				{
					string[] pins = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					_pin = pins[0];
				}

				value = loginKey.GetValue("NIP") as string;
				if (!string.IsNullOrEmpty(value))
				{
					string[] nips = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					// Dashes are stripped and spaces trimmed; for example, " 123-456-78-90"
					// becomes "1234567890".
					nips = nips.Select(nip => nip.Replace("-", string.Empty).Trim()).ToArray();
					_nip = nips[0];
				}
			}
		}

		private static string GetKeyNumberGuid(string _keyNumber)
		{
			// The native GenGuid writes into this buffer, which is sized to 40 characters.
			StringBuilder guid = new StringBuilder(40);
			GenGuid(_keyNumber, guid);
			return guid.ToString();
		}

		private static IsExchangeActivatedRequest CreateIsExchangeActivatedRequest(OptimaContext _optimaContext, int _biuroKlientID, string _biuroPIN, string _biuroNIP, string _biuroOddzial, string _klientNIP)
		{
			IsExchangeActivatedRequest request = new IsExchangeActivatedRequest();
			request.AdresIP = GetLocalIpAddress();
			// In CIV mode the office is identified by its id, PIN and NIP; otherwise by a GUID
			// derived from the HASP key number, with the key's user name sent in the BiuroNIP
			// field.
			if (_optimaContext.OptimaAccess.Application.CIV != 0)
			{
				request.BiuroKlientID = _biuroKlientID;
				request.BiuroPIN = _biuroPIN;
				request.BiuroNIP = _biuroNIP;
			}
			else
			{
				request.NumerKlucza = GetKeyNumberGuid(_optimaContext.OptimaAccess.Application.HASPKeyNumberEx);
				request.BiuroNIP = GetHaspKeyUserName(_optimaContext.OptimaAccess.Application);
			}
			request.BiuroOddzial = _biuroOddzial;
			request.KlientNIP = _klientNIP;
			return request;
		}

		private static string GetLocalIpAddress()
		{
			return Machine.LocalIPAddress();
		}

		private static string GetHaspKeyUserName(CDNBase.IApplication _application)
		{
			try
			{
				string securityCode = "0000000000000000";
				ADODB.Connection connection = _application.HASPConnection;
				string keyServer = _application.HASPKeyServer;
				// Single quotes are doubled because the server name is placed inside a quoted SQL
				// literal.
				string escapedKeyServer = keyServer?.Replace("'", "''");
				ADODB.Recordset recordset;
				object recordsAffected;
				string sql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo2 @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", securityCode, escapedKeyServer);
				try
				{
					recordset = connection.Execute(sql, out recordsAffected, 1);
				}
				catch
				{
					if (keyServer.Contains("::"))
					{
						sql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", securityCode, escapedKeyServer);
					}
					else
					{
						sql = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC;set nocount off", securityCode);
					}
					recordset = connection.Execute(sql, out recordsAffected, 1);
				}

				if (!recordset.EOF)
				{
					// The user name is cut at the first NUL and trimmed; for example, "Name\0\0"
					// gives "Name".
					return recordset.Fields["User Name"].Value.ToString().Split('\0')[0].Trim();
				}
			}
			catch
			{
			}
			// Every error path, and an empty recordset, end here with an empty string.
			return "";
		}

		public static bool CheckIwdPassword(OptimaContext _context, string _password)
		{
			// The static context and a new session are replaced on every call. The admin is
			// initialised under a wait window before its account id is read.
			m_optimaContext = _context;
			m_cdnBaseSession = m_optimaContext.LoginData.Login.CreateSession();
			DoWithWaiting(InitAdmin);
			// An account id below 1 is stored as 0 and makes the method return false before any
			// credentials are tried.
			m_AccountId = m_Admin.CurrentAccountId < 1 ? 0 : m_Admin.CurrentAccountId;
			if (m_AccountId > 0)
			{
				// The state is WithDepartment only when the trimmed division symbol is non-empty.
				CurrentState = AccountState.WithoutDepartment;
				_ = m_Admin.CurrentDivisionSymbol;
				if (m_Admin.CurrentDivisionSymbol.Trim().Length > 0)
				{
					CurrentState = AccountState.WithDepartment;
					_ = m_Admin.CurrentDivisionAddress;
				}
			}
			else
			{
				return false;
			}

			try
			{
				// A COMException from SetCredentials means the password was refused, so the method
				// returns false.
				m_Admin.SetCredentials(m_AccountId, _password);
				return true;
			}
			catch (COMException)
			{
				return false;
			}
		}

		public static bool ChangeCurrentDBSettingAndSaveIWDSettingsToServer(OptimaContext _context, int _partnerID, string _iwdPassword)
		{
			// This call also refreshes the static admin state that the rest of the method uses.
			if (!CheckIwdPassword(_context, _iwdPassword))
			{
				return false;
			}

			// Only an account with a department can save settings; any other state returns false.
			if (CurrentState == AccountState.WithDepartment)
			{
				try
				{
					if (CheckIwdRights(_iwdPassword) == false)
					{
						return false;
					}

					CDNBase.ICollection confiugutacjaBaz = (OP_IMPEXPLib.KonfiguracjaBaz)new OptimaComLoader(m_cdnBaseSession, "CDN.KonfiguracjaBaz").Collection;
					bool found = false;
					foreach (OP_IMPEXPLib.IKonfBazy konfBazy in confiugutacjaBaz)
					{
						// The first configuration whose BazNazwa equals the company name is
						// changed: a non-zero partner id sets TypWymiany 3 with that id, and 0
						// resets both to 0.
						if (konfBazy.BazNazwa == m_optimaContext.LoginData.CompanyName)
						{
							if (_partnerID != 0)
							{
								konfBazy.TypWymiany = 3;
								konfBazy.PartnerID = _partnerID;
							}
							else
							{
								konfBazy.TypWymiany = 0;
								konfBazy.PartnerID = 0;
							}
							found = true;
							break;
						}
					}

					// Permissions are uploaded only when a match was found; otherwise the method
					// falls through to false.
					if (found)
					{
						m_Admin.UploadPermissions((OP_IMPEXPLib.KonfiguracjaBaz)confiugutacjaBaz);
						return true;
					}
				}
				catch (AdeClient.AdeClientException ex)
				{
					if (ex.Type == "AccountDoesNotExist")
						// Podano niepoprawne hasło
						throw new OptimaMessageException(OptimaMessageId.CfgUWD_IncorrectAdePassword, new MessageParameter("1", ex.Message));
					else
						throw;
				}
			}
			return false;
		}

		/// <summary>
		/// Depends on m_Admin and m_AccountId set by CheckIwdPassword. A refused SetCredentials
		/// becomes a CfgUWD_NotAuthorized message exception; after one success, later calls return
		/// true without contacting the admin.
		/// </summary>
		public static bool CheckIwdRights(string _iwdPassword)
		{
			if (m_IwdAdminSetsCredentials == false)
			{
				try
				{
					m_Admin.SetCredentials(m_AccountId, _iwdPassword);
					// skoro wcześniej nie wystąpił błąd, to znaczy, że IWD admin poprawnie ustawia credentiale
					m_IwdAdminSetsCredentials = true;
				}
				catch (COMException ex)
				{
					throw new OptimaMessageException(OptimaMessageId.CfgUWD_NotAuthorized, ex);
				}
			}
			return m_IwdAdminSetsCredentials;
		}

		/// <summary>
		/// Creates the admin only when none exists, so SetLogin runs once with the login of the
		/// context current at that moment.
		/// </summary>
		private static void InitAdmin()
		{
			if (m_Admin == null)
			{
				m_Admin = (AdeClient.IAdmin)m_cdnBaseSession.CreateObject("AdeClient.CommunicationAdmin", null);

				m_Admin.SetLogin(m_optimaContext.LoginData.Login);
			}
		}

		private static void DoWithWaiting(Action action)
		{
			// Runs the action single-threaded under a wait window owned by the static context, so
			// m_optimaContext must already be set.
			m_optimaContext.LogManager.StartOpenWait(Resources.CfgUWD_PobieranieInformacjiZSerwera, action, LogAdviseThreading.SingleThread);
		}

		public static string ReadSavedIwdPassword(OptimaContext _optimaContext)
		{
			// Reverses SaveIwdPassword: base64 back to a secure string, then to plain text.
			return SecureStringHelper.ToInsecureString(SecureStringHelper.SecureStringFromBase64(_optimaContext.ConfigAccess.GetValue(IwdPasswordConfigItem)));
		}

		public static void SaveIwdPassword(string _password, OptimaContext _optimaContext)
		{
			_optimaContext.ConfigAccess.SetValue(IwdPasswordConfigItem, SecureStringHelper.SecureStringToBase64(_password.ToSecureString()));
		}
	}
}
