using System;
using System.IO;
using Optima.Common.FileService;
using Optima.Common.Logic;
using Optima.Common.Logic.Asp;
using Optima.Common.Logic.Helpers;
using RDPFileLib;

namespace Optima.Common.View.WinForms.Log {
	/// <summary>
	/// Wysyła spakowane pliki log do lokacji na kliencie
	/// </summary>
	public class LogRemoteSender {
		/// <summary>
		/// Wygeneruj nazwę pliku zip z logami na podstawie aktualnego czasu
		/// </summary>
		public string DefaultZipFileName {
			// Names have one-second resolution, so two calls within the same second produce the
			// same name; the fixed-width digits keep names sorting in time order.
			get { return $"OptimaLog_{DateTime.Now.ToString("yyyyMMddHHmmss")}.zip"; }
		}

		/// <summary>
		/// Domyślna lokacja docelowa, tworzona jeśli nie istnieje
		/// </summary>
		public string DefaultRemoteClientLogDirectory {
			get { return DirectoryHelper.GetOptimaProgramDataSubFolderWithCreationIfItDoesNotExist(null); }
		}

		/// <summary>
		/// Wyślij plik log do lokacji
		/// </summary>
		/// <param name="zipFileName">Nazwa docelowego pliku</param>
		/// <param name="remoteClientLogDirectory">Lokacja docelowego pliku</param>
		/// <param name="logsDirectory">Katalog z plikami log</param>
		public void SaveLogFileOnRemoteClient(string zipFileName, string remoteClientLogDirectory, string logsDirectory = "") {
			// The copy runs inside this block so the zipper is not yet disposed while its zip file
			// is read.
			using (LogZipper zipper = new LogZipper(OptimaContext.Instance)) {
				TemporaryFile zip = zipper.PrepareZipLogFile(logsDirectory, zipFileName);

				var rdpFile = new RDPFile();
				var remoteFileService = new RemoteFileService(rdpFile);
				// The same name is used for the local zip and the file on the client.
				string directoryFileName = Path.Combine(remoteClientLogDirectory, zipFileName);

				remoteFileService.SaveFile(zip.FileInfo.FullName, directoryFileName , true);
			}
		}
	}
}
