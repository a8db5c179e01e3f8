namespace Optima.Common.Logic.Helpers
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Security.AccessControl;
	using System.Security.Principal;

	using log4net;

	using Optima.Common.Helpers;
	using Optima.Common.Logic.Messages;

	using RDPFileLib;


	/// <summary>
	/// Zawiera funkcje dla katalogów.
	/// </summary>
	public class DirectoryHelper
	{
		/// <summary>
		/// Na SKr procesie Import/Eksport sprawdza czy katalog istnieje i ewentualnie pyta czy ma go utworzyć.
		/// </summary>
		/// <param name="directoryName">Nazwa katalogu.</param>
		/// <param name="createIfNotExists">Określa czy w przypadku gdy wskazany katalog nie istnieje, ma być utworzony.</param>
		/// <param name="shower">Komunikat.</param>
		/// <param name="rdp">Obiekt RDP File.</param>
		/// <returns>
		///   <c>true</c> - wybrany katalog istnieje lub zdecydowano o jego utworzeniu (jeżeli nie istnieje);
		///   <c>false</c> - wybrany katalog nie istnieje a użytkownik zdecydował o anulowaniu akcji lub wystąpił błąd.
		/// </returns>
		public bool CheckDirectoryCIV(string directoryName, bool createIfNotExists, IMessageShower shower, RDPFile rdp)
		{
			if (String.IsNullOrEmpty(directoryName))
			{
				return false;
			}
			// The check goes through the supplied RDP object, so it looks at the terminal client's
			// file system, not the local one.
			if (rdp.DirectoryExist(directoryName))
			{
				return true;
			}

			if (!createIfNotExists)
			{
				return false;
			}

			// Creation needs an explicit Yes; closing or cancelling the prompt leaves the folder
			// absent.
			if (shower.ShowMessage(OptimaMessageId.DirectoryNotExistMsg, directoryName) != ViewResult.Yes)
			{
				return false;
			}

			try
			{
				rdp.CreateDirectory(directoryName);
				return true;
			}
			catch (Exception)
			{
				// The exception is not logged here; the user message is the only trace of the
				// failure.
				shower.ShowMessage(OptimaMessageId.DirectoryNotCreatedMsg, directoryName);
			}
			return false;
		}

		/// <summary>
		/// Sprawdza czy katalog istnieje i ewentualnie pyta czy ma go utworzyć, w przypadku zmiennych systemowych.
		/// </summary>
		/// <param name="directory">Nazwa katalogu</param>
		/// <param name="createIfNotExists">Określa czy w przypadku gdy wskazany katalog nie istnieje, ma być utworzony.</param>
		/// <param name="shower">Komunikat.</param>
		/// <param name="rdp">Obiekt RDP File.</param>
		/// <returns>
		///   <c>true</c> - wybrany katalog istnieje lub zdecydowano o jego utworzeniu (jeżeli nie istnieje);
		///   <c>false</c> - wybrany katalog nie istnieje a użytkownik zdecydował o anulowaniu akcji lub wystąpił błąd.
		/// </returns>
		public bool CheckDirectoryCIVWithExpandingEnvironmentVariables(string directory, bool createIfNotExists, IMessageShower shower, RDPFile rdp)
		{
			if (String.IsNullOrEmpty(directory))
			{
				return false;
			}

			// Variables expand on the client side, so %programdata% resolves to the client's
			// folder, not the server's.
			var directoryExpanded = rdp.ExpandEnvironmentVariables(directory);

			if (rdp.DirectoryExist(directoryExpanded))
			{
				return true;
			}

			if (!createIfNotExists)
			{
				return false;
			}

			if (shower.ShowMessage(OptimaMessageId.DirectoryNotExistMsg, directoryExpanded) != ViewResult.Yes)
			{
				return false;
			}

			try
			{
				rdp.CreateDirectory(directoryExpanded);
				return true;
			}
			catch (Exception)
			{
				shower.ShowMessage(OptimaMessageId.DirectoryNotCreatedMsg, directoryExpanded);
			}

			return false;
		}


		/// <summary>
		/// Sprawdza czy katalog istnieje i ewentualnie pyta czy ma go utworzyć.
		/// </summary>
		/// <param name="directoryName">Nazwa katalogu.</param>
		/// <param name="createIfNotExists">Określa czy w przypadku gdy wskazany katalog nie istnieje, ma być utworzony.</param>
		/// <param name="shower">Obiekt odpowiedzialny za wyświetlanie komunikatu.</param>
		/// <param name="aspMode">TRUE, jeśli ma być użyty mechanizm kanałów wirtualnych, co spowoduje, że działanie zadziała poprawnie w trybie TS.</param>
		/// <param name="createWithQuestion">Parametr określający czy zadać pytanie o utworzeniu katalogu (gdy true) czy utworzyć katalog się bez zapytania (gdy false).</param>
		/// <returns>
		///   <c>true</c> - wybrany katalog istnieje lub zdecydowano o jego utworzeniu (jeżeli nie istnieje);
		///   <c>false</c> - katalog nie istnieje a użytkownik zdecydował o anulowaniu akcji lub wystąpił błąd.
		/// </returns>
		public bool CheckDirectory(string directoryName, bool createIfNotExists, IMessageShower shower = null, bool aspMode = false, bool createWithQuestion = true)
		{
			// Null or empty is treated as a missing folder that cannot be created.
			if (directoryName.IsNullOrEmpty())
			{
				return false;
			}

			if (Exists(directoryName, aspMode))
			{
				return true;
			}

			if (!createIfNotExists)
			{
				return false;
			}

			bool canCreateDirectory = true;
			// Asking needs a shower; with no shower a question-based creation is refused instead
			// of going ahead silently.
			if (createWithQuestion)
			{
				if (shower != null)
				{
					canCreateDirectory = shower.ShowMessage(OptimaMessageId.DirectoryNotExistMsg, directoryName) == ViewResult.Yes;
				}
				else
				{
					canCreateDirectory = false;
				}
			}

			if (!canCreateDirectory)
			{
				return false;
			}

			try
			{
				// In aspMode the folder is created on the terminal client through the virtual
				// channel; otherwise it is created on this machine.
				if (aspMode)
				{
					VirtualChannelHelper.CreateDirectory(directoryName);
				}
				else
				{
					Directory.CreateDirectory(directoryName);
				}

				return true;
			}
			catch (Exception ex)
			{
				// Failures are always logged, even when no shower is available to tell the user.
				LogManager.GetLogger(typeof(DirectoryHelper)).Error(ex);
				if (shower != null)
				{
					shower.ShowMessage(OptimaMessageId.DirectoryNotCreatedMsg, directoryName);
				}
			}

			return false;
		}

		/// <summary>
		/// Sprawdza czy katalog istnieje i ewentualnie pyta czy ma go utworzyć. Funkcja notuje wartości zmiennych systemowych.
		/// </summary>
		/// <param name="directory">Nazwa katalogu.</param>
		/// <param name="createIfNotExists">Określa czy w przypadku gdy wskazany katalog nie istnieje, ma być utworzony.</param>
		/// <param name="shower">Obiekt odpowiedzialny za wyświetlanie komunikatu.</param>
		/// <param name="aspMode">TRUE, jeśli ma być użyty mechanizm kanałów wirtualnych, co spowoduje, że działanie zadziała poprawnie w trybie TS.</param>
		/// <param name="createWithQuestion">Parametr określający czy zadać pytanie o utworzeniu katalogu (gdy true) czy utworzyć katalog się bez zapytania (gdy false).</param>
		/// <returns>
		///   <c>true</c> - wybrany katalog istnieje lub zdecydowano o jego utworzeniu (jeżeli nie istnieje);
		///   <c>false</c> - katalog nie istnieje a użytkownik zdecydował o anulowaniu akcji lub wystąpił błąd.
		/// </returns>
		public bool CheckDirectoryWithExpandingEnvironmentVariables(string directory, bool createIfNotExists, IMessageShower shower = null, bool aspMode = false, bool createWithQuestion = true)
		{
			if (directory.IsNullOrEmpty())
			{
				return false;
			}

			if (ExistsWithExpandingEnvironmentVariables(directory, aspMode))
			{
				return true;
			}

			if (!createIfNotExists)
			{
				return false;
			}

			// Expansion is repeated here after the existence check so the prompt and the creation
			// use the expanded path, not the raw one with variables.
			string directoryExpanded = ExpandDirectory(directory, aspMode);

			bool canCreateDirectory = true;
			if (createWithQuestion)
			{
				if (shower != null)
				{
					canCreateDirectory = shower.ShowMessage(OptimaMessageId.DirectoryNotExistMsg, directoryExpanded) == ViewResult.Yes;
				}
				else
				{
					canCreateDirectory = false;
				}
			}

			if (!canCreateDirectory)
			{
				return false;
			}

			try
			{
				if (aspMode)
				{
					// This branch uses a fresh RDPFile, unlike CheckDirectory, which goes through
					// VirtualChannelHelper.
					var rdpFile = new RDPFile();
					rdpFile.CreateDirectory(directoryExpanded);
				}
				else
				{
					Directory.CreateDirectory(directoryExpanded);
				}

				return true;
			}
			catch (Exception ex)
			{
				LogManager.GetLogger(typeof(DirectoryHelper)).Error(ex);
				if (shower != null)
				{
					shower.ShowMessage(OptimaMessageId.DirectoryNotCreatedMsg, directoryExpanded);
				}
			}

			return false;
		}

		/// <summary>
		/// Dodaje zmienną separatora do nazwy katalogu.
		/// </summary>
		/// <param name="path">Ścieżka do katalogu bez zmiennej <see cref="Path.DirectorySeparatorChar"/></param>
		/// <returns>Ścieżka z zmienną <see cref="Path.DirectorySeparatorChar"/> na końcu nazwy lub zwraca wartość wejściową gdy taka zmienna już jest w nazwie.</returns>
		public string AddDirectorySeparatorChar(string path)
		{
			// Null and empty both become a lone separator; for example, "C:\dir" becomes
			// "C:\dir\".
			string pathNotNull = string.IsNullOrEmpty(path) ? "" : path;
			if (!pathNotNull.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				pathNotNull = pathNotNull + Path.DirectorySeparatorChar.ToString();
			}

			return pathNotNull;
		}

		/// <summary>
		/// Sprawdza czy taki katalog istnieje, w trybie TS testuje za pomocą mechanizmu kanałów wirtualnych.
		/// </summary>
		/// <param name="directory">Katalog do sprawdzenia.</param>
		/// <param name="aspMode">TRUE, jeśli ma być użyty mechanizm kanałów wirtualnych, co spowoduje, że działanie zadziała poprawnie w trybie TS.</param>
		/// <returns>Wartość logiczna określająca czy katalog istnieje.</returns>
		public static bool Exists(string directory, bool aspMode)
		{
			if (directory.IsNullOrEmpty())
			{
				return false;
			}

			if (!aspMode)
			{
				return Directory.Exists(directory);
			}

			// In aspMode the existence check runs on the terminal client, so a local folder of the
			// same name does not count.
			return VirtualChannelHelper.DirectoryExist(directory);
		}

		/// <summary>
		/// Sprawdza czy taki katalog istnieje, w trybie TC i TS zwraca wartości zmiennych systemowych.
		/// </summary>
		/// <param name="directory">Katalog do sprawdzenia.</param>
		/// <param name="aspMode">TRUE, jeśli ma być użyty mechanizm kanałów wirtualnych, co spowoduje, że działanie zadziała poprawnie w trybie TS.</param>
		/// <returns>Wartość logiczna określająca czy katalog istnieje.</returns>
		public static bool ExistsWithExpandingEnvironmentVariables(string directory, bool aspMode)
		{
			if (directory.IsNullOrEmpty())
			{
				return false;
			}

			var directoryExpanded = ExpandDirectory(directory, aspMode);

			bool isExists = false;
			if (aspMode)
			{
				var rdpFile = new RDPFile();
				isExists = rdpFile.DirectoryExist(directoryExpanded);
			}
			else
			{
				isExists = Directory.Exists(directoryExpanded);
			}

			return isExists;
		}

		/// <summary>
		/// The rdp argument allows an existing connection to be reused; without one, a new RDPFile
		/// is created for each call in aspMode.
		/// </summary>
		private static string ExpandDirectory(string directory, bool aspMode, RDPFile rdp = null)
		{
			string directoryExpanded;
			if (aspMode)
			{
				if (rdp == null)
				{
					rdp = new RDPFile();
				}

				directoryExpanded = rdp.ExpandEnvironmentVariables(directory);
			}
			else
			{
				directoryExpanded = Environment.ExpandEnvironmentVariables(directory);
			}

			return directoryExpanded;
		}

		/// <summary>
		/// Sprawdza czy na folderze docelowym użytkownik ma uprawnienia do zapisu.
		/// </summary>
		/// <param name="destDir">Katalog docelowy</param>
		/// <returns>Wartość logiczna informująca czy ma uprawnienia do tworzenia plików i podkatalogów.</returns>
		/// <remarks>
		/// Sprawdzanie dla grupy użytkowników (wbudowanej SID 'BUILTIN\Users' - BuiltinUsersSid (S-1-5-32-545)).
		/// </remarks>
		public static bool HasFolderWritePermission(string destDir)
		{
			// A missing folder reports no permission instead of throwing.
			if (string.IsNullOrEmpty(destDir) || !Directory.Exists(destDir))
			{
				return false;
			}

			try
			{
				DirectorySecurity dSecurity = Directory.GetAccessControl(destDir);
				var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
				// Inherited rules are included, so rights granted on a parent folder also count.
				foreach (AuthorizationRule ar in dSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier)))
				{
					if (ar.IdentityReference == sid)
					{
						var fsar = (FileSystemAccessRule)ar;
						// This holds only when the rule's rights contain every Modify bit; a rule
						// granting only part of Modify does not pass.
						if (fsar.AccessControlType == AccessControlType.Allow && fsar.FileSystemRights == (fsar.FileSystemRights | FileSystemRights.Modify))
						{
							return true;
						}
					}
				}

				return false;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Tworzy i zwraca folder tymczasowy do wykorzystania przez proces.
		/// </summary>
		/// <returns>Ścieżka folderu tymczasowego.</returns>
		public string CreateTempDir(IMessageShower shower = null)
		{
			// A random name under the temp root gives each call its own folder; creation happens
			// without a question.
			string folderPath = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), Path.GetRandomFileName());
			if (CheckDirectory(folderPath, true, shower, false, false))
			{
				return folderPath;
			}

			return string.Empty;
		}

		/// <summary>
		/// Zwraca ścieżkę do folderu tempPath.
		/// </summary>
		/// <param name="shower">Message shower.</param>
		/// <param name="aspMode">Pobrana ścieżka jest z serwera (dla mechanizmu kanałów wirtualnych).</param>
		/// <returns>Ścieżka folderu tymczasowego.</returns>
		public string GetTempPath(IMessageShower shower = null, bool aspMode = false)
		{
			// In aspMode the temp path comes from the terminal side through the virtual channel.
			var folderPath = aspMode ? VirtualChannelHelper.GetTempPath() : PathHelper.GetTempPathWithCreateIfDoesNotExist();
			if (CheckDirectory(folderPath, true, shower, aspMode, false))
			{
				return folderPath;
			}

			return string.Empty;
		}

		/// <summary>
		/// Usuwa katalogi, jeżeli puste.
		/// </summary>
		/// <param name="folderPath">Ścieżki do katalogów.</param>
		/// <param name="aspMode">Wartość logiczna określająca, czy używany jest serwer Citrix.</param>
		public static void DeleteFolderIfEmpty(string folderPath, bool aspMode = false)
		{
			// Deletion is never attempted in aspMode, so empty folders on the terminal client are
			// left in place.
			if (aspMode)
			{
				return;
			}

			if (string.IsNullOrEmpty(folderPath))
			{
				return;
			}

			if (!Exists(folderPath, aspMode))
			{
				return;
			}

			// Only an empty folder is deleted; the false argument also makes Directory.Delete
			// refuse one that is not empty.
			if (!IsDirectoryEmpty(folderPath))
			{
				return;
			}

			try
			{
				Directory.Delete(folderPath, false);
			}
			catch (Exception e)
			{
				var log = LogManager.GetLogger(typeof(DirectoryHelper));
				log.Error(e);
			}
		}


		/// <summary>
		/// Sprawdza, czy katalog jest pusty.
		/// </summary>
		/// <param name="directory">Katalog.</param>
		/// <returns>Wartość logiczna określająca, czy katalog jest pusty.</returns>
		public static bool IsDirectoryEmpty(string directory)
		{
			// EnumerateFileSystemEntries stops at the first entry, so a large folder is not listed
			// in full.
			return !Directory.EnumerateFileSystemEntries(directory).Any();
		}

		/// <summary>
		/// Przygotwuje ścieżkę do wymiany danych z sytuacji standardowej
		/// Wymagane wszędzie tam, gdzie w formatowej wysyłana klauzula CDN.XLNazwaPliku bez pełnej ścieżki do pliku.
		/// Przy import eksport ze skrótu zakladam, że ta ścieżka jest zawsze wypełniona.
		/// </summary>
		/// <param name="_configKey">Nieużywany.</param>
		/// <param name="_dedicatedSubfolderName">Nieużywany.</param>
		/// <param name="_askForDirectoryCreation">Pytanie o utworzenie katalogu, jeśli nie istnieje</param>
		/// <returns><c>false</c>, jeśli przygotowanie ścieżki nie powiedzie się.</returns>
		public static bool PrepareStandardPathForProcess(string _configKey, string _dedicatedSubfolderName, bool _askForDirectoryCreation)
		{
			string pathGlobal = OptimaContext.Instance.ConfigAccess.GetValue("PrRozpKatalogWymiany");

			// When the setting is empty, the ProgramData subfolder is created and stored in the
			// setting, so later calls take the else branch.
			if (string.IsNullOrEmpty(pathGlobal))
			{
				pathGlobal = GetOptimaProgramDataSubFolderWithCreationIfItDoesNotExist("Wymiana danych");
				OptimaContext.Instance.ConfigAccess.SetValue("PrRozpKatalogWymiany", pathGlobal);
			}
			else
			{
				if (_askForDirectoryCreation)
				{
					var directoryHelper = new DirectoryHelper();
					// A nonzero UseDataFromTerminalClient turns on aspMode, so the check runs on
					// the terminal client.
					if (!directoryHelper.CheckDirectory(pathGlobal, true, OptimaContext.Instance.MessageShower, OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0))
					{
						return false;
					}
				}
				else
				{
					// rdp stays null for local work, which PathHelper takes to mean the local file
					// system.
					RDPFileLib.RDPFile rdp = null;
					if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
					{
						rdp = new RDPFileLib.RDPFile();
					}

					PathHelper.CreateFolderIfDoesNotExist(pathGlobal, rdp);
				}
			}

			return true;
		}

		/// <summary>
		/// Umożliwia uzyskanie folderu wymiany danych.
		/// </summary>
		/// <param name="_dedicatedSubfolderName">Do parametru przypisujemy ewentualny podkatalog dla otwieranego folderu.</param>
		/// <returns>Zwraca ścieżkę typu C:\ProgramData\Dalnerix ERP Optima\...</returns>
		/// <remarks>Te same akcje, co dla PrepareStandardPathForProcess, z tą tylko różnicą, że ścieżka odczytywana na sztywno, co umożliwia wykorzystywanie jej
		/// w innych systemach.</remarks>
		public static string GetOptimaProgramDataSubFolderWithCreationIfItDoesNotExist(string _dedicatedSubfolderName)
		{
			string pathGlobal30 = @"%programdata%\Dalnerix ERP Optima";

			// In terminal mode both expansion and folder creation happen on the client machine.
			if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
			{
				var rdp = new RDPFileLib.RDPFile();
				pathGlobal30 = rdp.ExpandEnvironmentVariables(pathGlobal30);
				PathHelper.CreateFolderIfDoesNotExist(pathGlobal30, rdp);
				// Null or empty subfolder returns the base folder itself.
				if (!string.IsNullOrEmpty(_dedicatedSubfolderName))
				{
					pathGlobal30 = Path.Combine(pathGlobal30, _dedicatedSubfolderName);
					PathHelper.CreateFolderIfDoesNotExist(pathGlobal30, rdp);
				}
			}
			else
			{
				pathGlobal30 = Environment.ExpandEnvironmentVariables(pathGlobal30);
				PathHelper.CreateFolderIfDoesNotExist(pathGlobal30, null);
				if (!string.IsNullOrEmpty(_dedicatedSubfolderName))
				{
					pathGlobal30 = Path.Combine(pathGlobal30, _dedicatedSubfolderName);
					PathHelper.CreateFolderIfDoesNotExist(pathGlobal30, null);
				}
			}

			return pathGlobal30;
		}
	}
}
