/*
 * Wraps a JpkClass engine and its JpkConfigClass to generate, store, send, preview and log JPK tax
 * files kept in CDN.PlikiJPK. The constructor attaches one shared config to the engine and fills
 * company and export settings once. Later calls store the month and year in private fields and
 * refresh per-run config values before each engine call. File output goes to the local disk or,
 * when UseRdp is true, through an RDPFile object, with a local temp file as the staging step.
 * Preview paths read the stored XML blob by id, turn it into an .xlsx beside a configured folder
 * and open it, writing operation-log entries keyed on the file's id or path.
 */
using ADODB;
using CDNBase;
using CDNHeal;
using JPK;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Querying.Tools;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.JPK;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Services;
using Optima.ERP;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ValueConversions;

namespace Optima.Common.Logic.Services
{
	/// <summary>
	/// One instance holds one engine/config pair, so values set on _config or on the period fields
	/// by one call stay in place for the next call on the same instance until overwritten.
	/// </summary>
	public class JPKService
	{
		private readonly OptimaContext _context;

		/// <summary>
		/// _config is assigned as its Config in the constructor, and later methods set fields on
		/// _config right before each engine call.
		/// </summary>
		private JpkClass _jpk;

		private JpkConfigClass _config;

		/// <summary>
		/// Single RDP helper, also handed to _config in InitConfig, used for every client-side
		/// directory check, copy and file launch when UseRdp is true.
		/// </summary>
		private RDPFileLib.RDPFile _rdpFile;

		#region ukryte_parametry

		/// <summary>
		/// Set by Generuj and GenerujJPKV7 and read by the period, date-range and sales-ratio
		/// helpers, which give meaningful values only after one of those calls.
		/// </summary>
		private int _miesiac;
		private int _rok;
		/// <summary>
		/// Read only by SciezkaEksportuEDeklaracji; OdbierzUPOCUK sets it just before reading that
		/// property.
		/// </summary>
		private int _dknId;

		#endregion ukryte_parametry



		/// <summary>
		/// Order matters: the config is built with the CIV flag and attached to the engine before
		/// InitConfig fills it, so the engine sees the filled settings.
		/// </summary>
		public JPKService(OptimaContext context)
		{
			_context = context;
			_rdpFile = new RDPFileLib.RDPFile();
			_config = new JpkConfigClass(_context.OptimaAccess.CIV);
			_jpk = new JpkClass();
			_jpk.Config = _config;
			// wypełniam konfigurację - ustawiam właściwości dla skojarzonej klasy konfiguracji.
			InitConfig();
		}


		#region konfiguracja


		/// <summary>
		/// True when the application uses data from the terminal client or runs in CIV mode; the
		/// file operations below branch on this to pick RDPFile calls over System.IO.
		/// </summary>
		private bool UseRdp => _context.OptimaAccess.Application.UseDataFromTerminalClient != 0 || _context.OptimaAccess.CIV;

		/// <summary>
		/// Configured JPK folder joined with the sanitised company name, e.g. base X and company
		/// A/B gives X\A_B. Reading the property creates the folder if missing, on the client in
		/// RDP mode or locally otherwise.
		/// </summary>
		private string SciezkaJPKZFirma
		{
			get
			{
				string OutputPath = _context.ConfigAccess.GetValue("SciezkaJPK");
				string Firma = JPKProp_Standarize(_context.LoginData.CompanyName);
				string combinePath = Path.Combine(OutputPath, Firma);
				if (UseRdp)
				{
					try
					{
						if (!_rdpFile.DirectoryExist(combinePath))
						{
							_rdpFile.CreateDirectory(combinePath);
						}
					}
					catch (Exception ex)
					{
						// Rewraps RDP failures so the shown message is the inner exception's
						// message when there is one, with the original kept as inner exception.
						if (ex.InnerException != null)
							throw new Exception(ex.InnerException.Message, ex);
						else
							throw new Exception(ex.Message, ex);
					}
				}
				else
				{
					if (!Directory.Exists(combinePath))
						Directory.CreateDirectory(combinePath);
				}
				return combinePath;
			}
		}

		/// <summary>
		/// Builds the e-declaration exchange folder: a base (a literal in CIV mode, otherwise the
		/// eDeklaracjeKatalogWymiany setting) plus the sanitised company name, then a subfolder
		/// named by the declaration's DkN_RokMiesiac value. The folder is created with System.IO in
		/// both modes.
		/// </summary>
		private string SciezkaEksportuEDeklaracji
		{
			get
			{
				string OutputPath = String.Empty;
				if (_context.OptimaAccess.CIV)
					OutputPath = "z:\\";
				else
					OutputPath = _context.ConfigAccess.GetValue("eDeklaracjeKatalogWymiany").ToString();
				string Firma = JPKProp_Standarize(_context.LoginData.CompanyName);
				string baseDir = System.IO.Path.Combine(OutputPath, Firma);

				string okes = String.Empty;
				string filePath = String.Empty;
				// With _dknId 0 or an unknown id no row is found and the company folder itself is
				// returned.
				string sql = String.Format("select DkN_RokMiesiac FROM CDN.DeklNag WHERE DKN_DKNID = {0}", _dknId);
				Recordset rs = _context.Data.SqlUtils.GetSqlRecordset(sql, false);
				if (rs != null && rs.RecordCount > 0)
				{
					rs.MoveFirst();
					okes = rs.Fields["DkN_RokMiesiac"].Value.ToString();
					// The result ends with a backslash, unlike the no-row branch, which returns
					// baseDir without one.
					filePath = String.Format("{0}\\{1}\\", baseDir, okes);

				}
				else
				{
					filePath = baseDir;
				}
				if (!Directory.Exists(filePath))
					Directory.CreateDirectory(filePath);
				return filePath;
			}
		}

		/// <summary>
		/// Writes the stored XML of row currentKey into the configured company folder under the
		/// file name recorded in JPK_Path, then logs the save; the stored folder part is not
		/// reused.
		/// </summary>
		public void WygenerujXML(int currentKey)
		{
			// pobieram ścieżkę z bazy, bo w bazie wrzucamy pełną ścieżkę.
			string sql = string.Format("SELECT JPK_Path FROM CDN.PlikiJPK WHERE JPK_JPKID = {0}", currentKey);
			string sourcePath = _context.Data.SqlUtils.GetSqlString(sql);


			string fileName = System.IO.Path.GetFileName(sourcePath); // w razie co to nazwa pliku bez zmian.

			string OutputPath = _context.ConfigAccess.GetValue("SciezkaJPK");
			string Firma = JPKProp_Standarize(_context.LoginData.CompanyName);
			string path = System.IO.Path.Combine(OutputPath, Firma, fileName);
			// Rebuilds the target under the configured company folder and creates that folder,
			// falling back to a temp folder if it still does not exist.
			path = CreateDatastoreIfNotExists(path);
			// pobranie xml (jpk) z bazy danych

			sql = string.Format("SELECT JPK_XML FROM CDN.PlikiJPK WHERE JPK_JPKID = {0}", currentKey);
			byte[] file = (byte[])_context.Data.SqlUtils.GetSql(sql, false);
			if (UseRdp)
			{
				//RDP
				string localTempPath = PathHelper.GetTempPathWithCreateIfDoesNotExist() + fileName;
				File.WriteAllBytes(localTempPath, file);
				_rdpFile.SaveFileToRemoteClient(path, localTempPath);
				File.Delete(localTempPath);
			}
			else
			{
				File.WriteAllBytes(path, file);
			}
			// logi
			RejestrOperacjiDodaj(OptimaOperationType.OrdsJpkSaveToFile, string.Format(Properties.Resources.JPKService_Eksport_do_pliku, path), sourcePath, currentKey);
		}

		/// <summary>
		/// The directory tests receive the full file path; &amp;&amp; binds tighter than ||, so the
		/// branch runs when (UseRdp and the client has no such directory) or no such local
		/// directory exists. For a file path the branch normally runs and returns configured folder
		/// + sanitised company + the original file name.
		/// </summary>
		private string CreateDatastoreIfNotExists(string path)
		{
			if (UseRdp && !_rdpFile.DirectoryExist(path) || !Directory.Exists(path))
			{
				string OutputPath = _context.ConfigAccess.GetValue("SciezkaJPK");
				string Firma = JPKProp_Standarize(_context.LoginData.CompanyName);
				string fileName = System.IO.Path.GetFileName(path);
				OutputPath = System.IO.Path.Combine(OutputPath, Firma);
				if (UseRdp)
				{
					if (!_rdpFile.DirectoryExist(OutputPath))
						_rdpFile.CreateDirectory(OutputPath);
					// If the client folder still does not exist after creation, the file is placed
					// in the client's temp path; the local branch does the same with the local
					// temp folder.
					path = System.IO.Path.Combine(_rdpFile.DirectoryExist(OutputPath) ? OutputPath : _rdpFile.GetTempPath(), fileName);
				}
				else
				{
					if (!Directory.Exists(OutputPath))
						Directory.CreateDirectory(OutputPath);
					path = System.IO.Path.Combine(Directory.Exists(OutputPath) ? OutputPath : PathHelper.GetTempPathWithCreateIfDoesNotExist(), fileName);
				}
			}
			return path;
		}

		/// <summary>
		/// Converts id with ObjectExtensions2.ToInt and reads column 0 of the blob query as a
		/// stream, going through OptimaContext.Instance rather than _context.
		/// </summary>
		private TempFileStream GetXMLFileStreamFromDb(object id)
		{
			var sql = string.Format("SELECT JPK_XML FROM CDN.PlikiJPK WHERE JPK_JPKID = {0}", ObjectExtensions2.ToInt(id));

			return OptimaContext.Instance.Data.SqlUtils.GetSqlVarBinaryAsStream(0, sql, false, 1024);
		}

		/// <summary>
		/// Reads JPK_Path and the blob length, swaps the extension to xlsx and relocates it via
		/// CreateDatastoreIfNotExists, e.g. stored ...\f.xml becomes f.xlsx under the configured
		/// company folder. Returns false and leaves the ref values untouched when no row matches.
		/// </summary>
		private bool PreviewInExcel_prepare(int id, ref string sourcePath, ref string destPath, ref int xmlSize)
		{
			bool result = false;
			string sql = string.Format("SELECT JPK_Path, DATALENGTH(JPK_XML) as xmlSize FROM CDN.PlikiJPK WHERE JPK_JPKID = {0}", id);
			Recordset rs = _context.Data.SqlUtils.GetSqlRecordset(sql, false);
			if (rs != null && rs.RecordCount > 0)
			{
				rs.MoveFirst();
				xmlSize = ObjectExtensions2.ToInt(rs.Fields["xmlSize"].Value);
				sourcePath = rs.Fields["JPK_Path"].Value.ToString();
				destPath = System.IO.Path.ChangeExtension(sourcePath, "xlsx");
				destPath = CreateDatastoreIfNotExists(destPath);
				result = true;
			}

			return result;
		}


		/// <summary>
		/// Stops, after showing the no-grant message, when the file is a VAT-type JPK and the
		/// operator has banned groups of type 1 or 2; otherwise picks the local or client flow by
		/// UseRdp.
		/// </summary>
		public void PreviewInExcel(object currentKey)
		{
			if (JpkTypeVATxxCount(new object[] { currentKey }) && OperatorMaZakazyDoGrupVAT(false, true))
				return;

			if (!UseRdp)
			{
				PreviewInExcel_desktop(currentKey);
			}
			else
			{
				PreviewInExcel_civ(currentKey);
			}
		}

		/// <summary>
		/// An existing .xlsx at destPath is reused; only a missing one is exported from the
		/// database blob. The open is logged and the file opened in both cases.
		/// </summary>
		public void PreviewInExcel_desktop(object currentKey)
		{
			string sourcePath = "";
			string destPath = "";

			int xmlSize = 0;
			if (PreviewInExcel_prepare(ObjectExtensions2.ToInt(currentKey), ref sourcePath, ref destPath, ref xmlSize) == false)
			{
				return;
			}

			if (!File.Exists(destPath))
			{
				Export2XLSX_desktop(GetXMLFileStreamFromDb(currentKey), destPath);
			}
			RejestrOperacjiDodaj(OptimaOperationType.OrdsJpkOpenFile, string.Format(Properties.Resources.JPKService_Eksport_do_pliku, destPath), sourcePath, currentKey);
			OpenInExcel(destPath);
		}

		/// <summary>
		/// Same flow as the desktop one, but existence is checked on the client and the workbook is
		/// exported through a local temp copy.
		/// </summary>
		public void PreviewInExcel_civ(object currentKey)
		{
			string sourcePath = string.Empty;
			string destPath = string.Empty;

			int xmlSize = 0;


			try
			{
				if (PreviewInExcel_prepare(ObjectExtensions2.ToInt(currentKey), ref sourcePath, ref destPath, ref xmlSize) == false)
				{
					return;
				}

				if (!_rdpFile.FileExist(destPath))
				{
					Export2XLSX_civ(GetXMLFileStreamFromDb(currentKey), destPath);
				}

				RejestrOperacjiDodaj(OptimaOperationType.OrdsJpkOpenFile, string.Format(Properties.Resources.JPKService_Eksport_do_pliku, destPath), sourcePath, currentKey);
				OpenInExcel(destPath);
			}
			catch (InvalidOperationException ex)
			{
				// The message text is built from the inner exception's message, the .xml form of
				// destPath and destPath itself.
				throw new Exception(string.Format(Properties.Resources.JPKService_Eksport_pliku_JPK_nie_powiodl_sie, ex.InnerException.Message, Path.ChangeExtension(destPath, "xml"), destPath));
			}
		}


		/// <summary>
		/// Preview with the same permission gate: opens an existing .xlsx, otherwise exports one
		/// from the stored blob when it has bytes, or from the XML file at JPK_Path when the blob
		/// is empty or null.
		/// </summary>
		public void PodgladExc(object currentKey)
		{
			if (JpkTypeVATxxCount(new object[] { currentKey }) && OperatorMaZakazyDoGrupVAT(false, true))
				return;

			string sql = string.Format("SELECT JPK_Path, JPK_Typ, JPK_XML FROM CDN.PlikiJPK WHERE JPK_JPKID = {0}", ObjectExtensions2.ToInt(currentKey));
			Recordset rs = _context.Data.SqlUtils.GetSqlRecordset(sql, false);
			if (rs != null && rs.RecordCount > 0)
			{
				rs.MoveFirst();
				string Path = rs.Fields["JPK_Path"].Value.ToString();
				byte[] doc = new Byte[0];
				// A null or DBNull blob leaves doc empty, which later selects export from the file
				// at Path.
				if (rs.Fields["JPK_XML"].Value != null && !(rs.Fields["JPK_XML"].Value is DBNull))
					doc = (Byte[])rs.Fields["JPK_XML"].Value;

				// The recordset is closed before the export and open steps, which run their own
				// queries.
				rs.Close();

				string ExcelPath = System.IO.Path.ChangeExtension(Path, "xlsx");
				ExcelPath = CreateDatastoreIfNotExists(ExcelPath);

				// In RDP mode a local file at the same path also counts as existing, because
				// File.Exists is checked in both modes.
				if ((UseRdp && _rdpFile.FileExist(ExcelPath)) || File.Exists(ExcelPath))
				{
					OpenInExcel(ExcelPath);
				}
				else
				{
					// Over RDP with no .xlsx, no XML on the client and no blob there is nothing to
					// convert, so the user is told the path refers to a file on another
					// workstation and nothing opens.
					if (UseRdp && !_rdpFile.FileExist(ExcelPath) && !_rdpFile.FileExist(Path) && doc.Length == 0)
					{
						_context.MessageShower.ShowMessage(Optima.Common.Messages.MessageType.Information, Properties.Resources.JPKService_Sciezka_odnosi_sie_do_pliku_znajdujacego_sie_lokalnie_na_innym_stanowisku);
						return;
					}
					if (doc.Length == 0)
						Export2XLSX(Path, ExcelPath, false, null, null);
					else
						Export2XLSX("", ExcelPath, true, doc, currentKey);
					OpenInExcel(ExcelPath);
				}
			}
		}

		/// <summary>
		/// Opens the file by its path, on the client through RDPFile or locally with Process.Start.
		/// </summary>
		private void OpenInExcel(string ExcelPath)
		{
			if (UseRdp)
				_rdpFile.ExecuteFile(ExcelPath);
			else
				System.Diagnostics.Process.Start(ExcelPath);
		}

		/// <summary>
		/// Converts XML to .xlsx with JpkXlsxExporter. The source is doc when memoryStream is true,
		/// else the file XmlFile; over RDP that file is first fetched from the client into a local
		/// temp copy, and the workbook is written locally then pushed to XlsxLocalFileName on the
		/// client.
		/// </summary>
		public void Export2XLSX(string XmlFile, string XlsxLocalFileName, bool memoryStream = false, byte[] doc = null, object id = null)
		{
			JpkXlsxExporter exporter = new JpkXlsxExporter(_context.Data);
			try
			{

				String XmlFencka = String.Empty;
				// Keeps the original path for the log lookup, because XmlFile is replaced by the
				// temp path in RDP mode.
				string XmlFileEO = XmlFile;
				Stream f = null;
				if (memoryStream)
				{
					f = new MemoryStream(doc);
				}
				else
				{
					if (UseRdp)
					{
						XmlFencka = PathHelper.GetTempPathWithCreateIfDoesNotExist() + Path.GetFileName(XmlFile);
						_rdpFile.UploadFileFromRemoteClient(XmlFile, XmlFencka);
						XmlFile = XmlFencka;
					}
					f = new FileStream(XmlFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}
				string TempExcel = XlsxLocalFileName;
				if (UseRdp)
					TempExcel = PathHelper.GetTempPathWithCreateIfDoesNotExist() + Path.GetFileName(XlsxLocalFileName);

				exporter.Export(f, TempExcel);
				// logi
				RejestrOperacjiDodaj(OptimaOperationType.OrdsJpkOpenFile, String.Format(Properties.Resources.JPKService_Eksport_do_pliku, TempExcel), XmlFileEO, id);
				// Closed before the temp XML is deleted below, since the FileStream holds that
				// file open.
				f.Close();
				if (UseRdp)
				{
					// Only a fetched temp copy exists to delete; the memory-stream source created
					// none.
					if (!memoryStream)
						File.Delete(XmlFencka);
					// The client folder must exist before SaveFileToRemoteClient writes into it.
					if (!_rdpFile.DirectoryExist(Path.GetDirectoryName(XlsxLocalFileName)))
					{
						_rdpFile.CreateDirectory(Path.GetDirectoryName(XlsxLocalFileName));
					}
					_rdpFile.SaveFileToRemoteClient(XlsxLocalFileName, TempExcel);
					File.Delete(TempExcel);
				}
			}
			catch (InvalidOperationException ex)
			{
				throw new Exception(String.Format(Properties.Resources.JPKService_Eksport_pliku_JPK_nie_powiodl_sie, ex.InnerException.Message, Path.ChangeExtension(XlsxLocalFileName, "xml"), XlsxLocalFileName));
			}
		}

		/// <summary>
		/// Writes straight to xlsxPath; logging is left to the calling method.
		/// </summary>
		public void Export2XLSX_desktop(TempFileStream stream, string xlsxPath)
		{
			JpkXlsxExporter exporter = new JpkXlsxExporter(_context.Data);
			// na desktopie
			exporter.Export(stream, xlsxPath);
		}

		/// <summary>
		/// Writes the workbook to the local temp folder under the same file name, ensures the
		/// client folder, copies it with RdpHumanity.CopyFile_ServerToClient and deletes the temp
		/// file.
		/// </summary>
		public void Export2XLSX_civ(TempFileStream stream, string xlsxPath)
		{
			string tmpPath = PathHelper.GetTempPathWithCreateIfDoesNotExist() + Path.GetFileName(xlsxPath);
			JpkXlsxExporter exporter = new JpkXlsxExporter(_context.Data);
			exporter.Export(stream, tmpPath);
			if (!_rdpFile.DirectoryExist(Path.GetDirectoryName(xlsxPath)))
			{
				_rdpFile.CreateDirectory(Path.GetDirectoryName(xlsxPath));
			}
			RdpHumanity.CopyFile_ServerToClient(_rdpFile, tmpPath, xlsxPath);

			File.Delete(tmpPath);
		}


		/// <summary>
		/// Finds the PlikiJPK row by id when fileID is given, else by exact JPK_Path with single
		/// quotes doubled, and logs with that row's id and name and the constant 2000 in the
		/// position the next overload fills with objectId. No matching row means nothing is logged.
		/// </summary>
		public void RejestrOperacjiDodaj(OptimaOperationType operationType, string opis, string xmlFileName, object fileID = null)
		{
			string where = fileID == null ? string.Format("JPK_Path = '{0}'", xmlFileName?.Replace("'", "''")) : string.Format("JPK_JPKID = {0}", ObjectExtensions2.ToInt(fileID));

			string sql = string.Format("SELECT JPK_JPKID, JPK_Nazwa FROM CDN.PlikiJPK WHERE {0}", where);
			Recordset rs = _context.Data.SqlUtils.GetSqlRecordset(sql, false);
			if (rs != null && rs.RecordCount > 0)
			{
				rs.MoveFirst();
				int JpkiD = Convert.ToInt32(rs.Fields["JPK_JPKID"].Value);
				string Nazwa = rs.Fields["JPK_Nazwa"].Value.ToString();
				rs.Close();
				OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodaj(false, operationType, opis, 2000, JpkiD, Nazwa, false);
			}
		}

		/// <summary>
		/// Same lookup as the overload above, with the caller's objectId passed to the log.
		/// </summary>
		public void RejestrOperacjiDodaj(int objectId, OptimaOperationType operationType, string opis, string xmlFileName, object fileID = null)
		{
			string where = fileID == null ? string.Format("JPK_Path = '{0}'", xmlFileName?.Replace("'", "''")) : string.Format("JPK_JPKID = {0}", ObjectExtensions2.ToInt(fileID));

			string sql = string.Format("SELECT JPK_JPKID, JPK_Nazwa FROM CDN.PlikiJPK WHERE {0}", where);
			Recordset rs = _context.Data.SqlUtils.GetSqlRecordset(sql, false);
			if (rs != null && rs.RecordCount > 0)
			{
				rs.MoveFirst();
				int JpkiD = Convert.ToInt32(rs.Fields["JPK_JPKID"].Value);
				string Nazwa = rs.Fields["JPK_Nazwa"].Value.ToString();
				rs.Close();
				OptimaContext.Instance.Data.SqlUtils.RejestrOperacjiDodaj(false, operationType, opis, objectId, JpkiD, Nazwa, false);
			}
		}
		#endregion konfiguracja


		public void UsunCertyfikat()
		{
			_jpk.UsunCertyfikat();
		}

		/// <summary>
		/// Wraps one item in an array with no log and goes through the overload that uses
		/// JpkExportType.Undefined.
		/// </summary>
		public bool Wyslij(object selectedItem, int typWysylki, bool validateXML = false, bool throwException = false)
		{
			return Wyslij(new[] { selectedItem }, null, typWysylki, validateXML, throwException);
		}

		public bool Wyslij(object[] selectedItems, ILog log, int typWysylki, bool validateXML = false, bool throwException = false)
		{
			return Wyslij(selectedItems, JpkExportType.Undefined, log, typWysylki, validateXML, throwException);
		}

		/// <summary>
		/// Wysyła na bramkę Ministerstwa Finansów przygotowany plik JPK. Lista selectedItems to lista wszystkich plików, które zostaną połączone w jeden plik i przygotowane do wysłania.
		/// </summary>
		/// <param name="selectedItems">Lista Id plików, które powinny zostać połączone w jeden plik, przygotowany je do wysłania na serwer ministerstwa. TYPY PLIKÓW MUSZĄ BYĆ TE SAME</param>
		/// <returns>true jeżeli wysyłanie przebiegło pomyślnie, false jeżeli wysyłanie zakończyło się niepowodzeniem i nie otrzymano UPO. Wyjątek przy sprawdzaniu XML na schemacie, jeżeli plik XML nie przechodzi walidacji.</returns>
		/// <exception cref="OptimaMessageException">Subclasses of the OptimaMessageException class are designed to indicate the exceptional conditions which could appear during put the XML file online on the server for the JPKs and D422 schema.</exception>

		public bool Wyslij(object[] selectedItems, JpkExportType jpkExportType, ILog log, int typWysylki, bool validateXML = false, bool throwException = false, String thumbprint = null)
		{
			// Log and export type are set on the shared config before the engine call and stay set
			// for later calls on this instance.
			_config.LogObject = log;
			_config.JpkType = (int)jpkExportType;
			return _jpk.WyslijPliki(selectedItems, typWysylki, validateXML, throwException, thumbprint);
		}

		/// <summary>
		/// Sets the config's export type to 0 before handing the given XML bytes to the engine.
		/// </summary>
		public bool WyslijCUK(byte[] xml, ILog log, int id, int opeId)
		{
			_config.LogObject = log;
			_config.JpkType = 0;
			return _jpk.WyslijPlikCUK(xml, 0, id, opeId);
		}

		/// <summary>
		/// Single-item form with no log object.
		/// </summary>
		public void OdbierzUPO(object selectedItem)
		{
			OdbierzUPO(new[] { selectedItem }, null);
		}

		/// <summary>
		/// Odbiera UPO z Ministerstwa w formacie zip i umieszcza go w atrybucie Pliki_CERT wskazanego elementu w bazie danych.
		/// </summary>
		public void OdbierzUPO(object[] selectedItems, ILog log)
		{
			_config.LogObject = log;
			// Reading SciezkaJPKZFirma creates the company folder if missing before the engine
			// receives the path.
			_jpk.OdbierzUPO(selectedItems, SciezkaJPKZFirma);
		}

		public void OdbierzUPOCUK(int dekId, int opeId, ILog log)
		{
			_config.LogObject = log;
			// Must precede the read of SciezkaEksportuEDeklaracji, which looks up the declaration
			// period by _dknId.
			_dknId = dekId;
			_jpk.OdbierzUPOCUK(dekId, SciezkaEksportuEDeklaracji, opeId);
		}

		/// <summary>
		/// Order: store the period, check and set the output folder (throws if none is configured),
		/// fill period data, set type 4, generate, then optionally convert the first generated XML.
		/// </summary>
		public void Generuj(int miesiac, int rok, bool generujExcel)
		{
			_miesiac = miesiac;
			_rok = rok;
			// katalog wyjściowy dla Optimy
			GenerujVAT_InitConfig();
			GenerujVAT_InitData();
			_config.JpkType = 4;
			_jpk.Generuj();
			Eksport2XLS(generujExcel);



		}

		/// <summary>
		/// Same order, with the declaration id set before the data step because JPKProp_InitPhone
		/// reads _config.DkNId; the CelZlozenia value from that step is then overridden with 1 and
		/// type 8 is used. No Excel export here.
		/// </summary>
		public void GenerujJPKV7(int miesiac, int rok, int dknID)
		{
			_miesiac = miesiac;
			_rok = rok;

			GenerujVAT_InitConfig();
			_config.DkNId = dknID;
			GenerujJPKV7_InitData();

			_config.CelZlozenia = 1;
			_config.JpkType = 8;
			_jpk.Generuj();
		}

		void Eksport2XLS(bool eksportujExcel)
		{
			// Runs only when requested and the config's file list has entries; the first file is
			// converted to an .xlsx whose path is upper-cased with .XML replaced, e.g.
			// c:\jpk\a.xml becomes C:\JPK\A.XLSX.
			if (eksportujExcel && _config.XmlFileList != null && (_config.GetXmlFileList() as IList<string>).Count > 0)
			{
				Export2XLSX((_config.GetXmlFileList() as IList<string>)[0], (_config.GetXmlFileList() as IList<string>)[0].ToUpper().Replace(".XML", ".XLSX"), false, null, null);
			}
		}

		/// <summary>
		/// Metoda do dodawania pojedynczych plików JPK do bazy plików JPK, na potrzeby dalszego wykorzystywania i wysyłania do US.
		/// </summary>
		/// <param name="xmlFileName">Ścieżka pliku.</param>
		/// <returns>Numer id pliku w keszu.</returns>
		public int DodajPlik(string xmlFileName, int rodzajWysylki = 1)
		{
			// The config's Mode is set to the same send kind before the engine adds the file.
			_config.Mode = rodzajWysylki;
			return _jpk.DodajPlik(xmlFileName, rodzajWysylki);
		}

		public void AktualizujScalonePliki(int noweId, List<int> ids)
		{
			_jpk.AktualizujScalonePliki(noweId, ids);
		}


		public void UsunPlik(object xmlFileID)
		{
			_jpk.UsunPlik(xmlFileID);
		}

		/// <summary>
		/// Sprawdza, czy można usunąć plik JPK z keszu - nie dopuszcza do usunięcia plików JPK, które zostały już wysłane.
		/// </summary>
		/// <exception cref="OptimaMessageException">OptimaMessageException is the base class for all exceptions emitted by the JPK procedure to communicate some information about occured issues to the caller.</exception>
		public void CzyMoznaUsunacPlikThrowEx(object xmlFileID)
		{
			_jpk.CzyMoznaUsunacPlikThrowEx(xmlFileID);
		}

		/// <summary>
		/// Metoda przygotowująca plik do wysyłki e-Puap, czyta atrybut IdKwoty i decyduje, do którego podmiotu wysłać plik.
		/// </summary>
		/// <param name="selectedItem">Id pliku JPK znajdującego się w tabeli PlikiJPK.</param>
		public string PrzygotujPlikDoEPuap(object selectedItem)
		{
			return _jpk.PrzygotujPlikDoEPuap(selectedItem);
		}

		/// <summary>
		/// Metoda przygotowująca plik do Profilu zaufanego, dla konta niekwalifikowanego (e-mail i haslo). Podpisany plik wylatuje przez kanał e-mail na serwer.
		/// </summary>
		public void PrzygotujPodpisDoNiekwalifikowanego(string nip, string pesel, string imie, string nazwisko, DateTime dataUr, decimal kwota)
		{
			_jpk.PrzygotujPodpisDoNiekwalifikowanego(nip, pesel, imie, nazwisko, dataUr, kwota);
		}

		/// <summary>
		/// Metoda, która dodaje podpisany plik XAdES.
		/// </summary>
		/// <param name="xmlFileName">Nazwa pliku XAdES do dodania.</param>
		public void DodajPodpisanyPlik(object selectedItem, string xmlFileName)
		{
			_jpk.DodajPodpisanyPlik(selectedItem, xmlFileName);
		}


		/// <summary>
		/// Inicjalizuje konfigurację eksportu JPK.
		/// </summary>
		public void InitConfig()
		{
			_config.RdpFile = _rdpFile;
			_config.UseDataFromTerminalClient = UseRdp;
			GenerujVAt_InitExportProperties();
			JPKProp_InitCompanyProperties();

			GenerujVAT_InitConfigRest();
		}

		/// <summary>
		/// The rest of the configuration every run shares (after the export and company properties): the CIV mode
		/// and a cleared stop request.
		/// </summary>
		private void GenerujVAT_InitConfigRest()
		{
			_config.Civ = _context.OptimaAccess.CIV;
			_config.StopRequested = false;
		}

		/// <summary>
		/// Fails with a message when no default JPK folder is configured, before any period data is
		/// computed.
		/// </summary>
		private void GenerujVAT_InitConfig()
		{

			if (String.IsNullOrEmpty(_context.ConfigAccess.GetValue("SciezkaJPK")))
				throw new Exception(Properties.Resources.JPKService_nalezy_wybrac_domyslny_katalog);

			_config.OutputPath = _context.ConfigAccess.GetValue("SciezkaJPK");
		}

		/// <summary>
		/// Copies company, operator and stamp data from configuration. KodUrzedu is cleared here
		/// and filled per run by GenerujVAT_InitData; Email is a default that JPKProp_InitEmail may
		/// replace.
		/// </summary>
		private void JPKProp_InitCompanyProperties()
		{
			_config.NazwaFirmy = _context.LoginData.Login.Firm.Name;
			_config.NazwaOperatora = ((IParametryOperatora)_context.OptimaAccess.LoginInfo.OperatorParam).Akronim;
			_config.NazwaSystemu = ErpResources.ErpName + " " + _context.Version.ToString();
			_config.Email = _context.ConfigAccess.GetValue("F_PieczatkaEmail");
			_config.KodUrzedu = "";
			_config.PieczNIP = _context.ConfigAccess.GetValue("FirmaNIP");
			// The three name parts are joined with single spaces, so empty parts leave extra
			// spaces in the result.
			_config.PieczPelnaNazwa = _context.ConfigAccess.GetValue("F_PieczatkaNazwa_1") + " " +
				_context.ConfigAccess.GetValue("F_PieczatkaNazwa_2") + " " +
				_context.ConfigAccess.GetValue("F_PieczatkaNazwa_3");
			// dane REGON, inne dane firmy:
			_config.PieczRegon = _context.ConfigAccess.GetValue("FirmaREGON");
			_config.PieczAdrKodKraju = _context.ConfigAccess.GetValue("F_PieczatkaKrajISO");
			_config.PieczAdrWojewodztwo = _context.ConfigAccess.GetValue("F_PieczatkaWojewodztwo");
			_config.PieczAdrPowiat = _context.ConfigAccess.GetValue("F_PieczatkaPowiat");
			_config.PieczAdrGmina = _context.ConfigAccess.GetValue("F_PieczatkaGmina");
			_config.PieczAdrMiejscowosc = _context.ConfigAccess.GetValue("F_PieczatkaMiejscowosc");
			_config.PieczAdrUlica = _context.ConfigAccess.GetValue("F_PieczatkaUlica");
			_config.PieczAdrNrDomu = _context.ConfigAccess.GetValue("F_PieczatkaNrDomu");
			_config.PieczAdrNrLokalu = _context.ConfigAccess.GetValue("F_PieczatkaNrLokalu");
			_config.PieczAdrKodP = _context.ConfigAccess.GetValue("F_PieczatkaKodP");
			_config.PieczAdrPoczta = _context.ConfigAccess.GetValue("F_PieczatkaPoczta");
			_config.DataUrodzenia = JPKProp_DataUrodzenia;
			_config.DataUrodzeniaAsString = JPKProp_DataUrodzeniaString;
		}

		/// <summary>
		/// Parses FirmaDataUr by fixed positions: characters 0-3 year, 5-6 month, 8-9 day, so the
		/// text must follow a yyyy-MM-dd layout. An empty value gives the current date and time.
		/// </summary>
		private DateTime JPKProp_DataUrodzenia
		{
			get
			{
				DateTime DataUr = DateTime.Now;
				string sDataUr = _context.ConfigAccess.GetValue("FirmaDataUr");
				if (!String.IsNullOrEmpty(sDataUr))
					DataUr = new DateTime(Int32.Parse(sDataUr.Substring(0, 4)), Int32.Parse(sDataUr.Substring(5, 2)), Int32.Parse(sDataUr.Substring(8, 2)));
				return DataUr;
			}
		}

		/// <summary>
		/// Raw configuration text, passed alongside the parsed value.
		/// </summary>
		private string JPKProp_DataUrodzeniaString
		{
			get
			{
				return _context.ConfigAccess.GetValue("FirmaDataUr");
			}
		}

		/// <summary>
		/// Reads a text element from the final declaration of type 1 for one period: the
		/// quarter-end period when the representative flag is set, else the month period.
		/// </summary>
		private string PrzekazEmailPrzedstawiciela
		{
			get
			{
				string email;
				int dkn = Deklaracja_Przedstawiciel_V7M ? GetOkresDeklaracji_Kwartalny() : GetOkresDeklaracji();
				string sql = $"select DkE_WartoscTekst from CDN.DeklNag join CDN.DeklElem on (DkN_DkNID = DkE_DkNID) where DkN_TypDeklar = 1 and DkN_Finalna = 1 and DkE_Numer = 15401 and DkN_RokMiesiac = {dkn}";
				email = _context.Data.SqlUtils.GetSqlString(sql);
				return email;
			}
		}


		/// <summary>
		/// Any non-zero value of the flag element in the final declaration for the quarter-end
		/// period means true.
		/// </summary>
		private bool Deklaracja_Przedstawiciel_V7M
		{
			get
			{
				string sql = $"select DkE_WartoscL from CDN.DeklNag join CDN.DeklElem on (DkN_DkNID = DkE_DkNID) where DkN_TypDeklar = 1 and DkN_Finalna = 1 and DkE_Numer = 10008 and DkN_RokMiesiac = {GetOkresDeklaracji_Kwartalny()}";
				int flaga_sprzedaz_przez_przedstawiciela = _context.Data.SqlUtils.GetSqlInt(sql);
				return flaga_sprzedaz_przez_przedstawiciela != 0;
			}
		}

		/// <summary>
		/// Year Y and month 3 give Y*100+3, the same form as DkN_RokMiesiac.
		/// </summary>
		private int GetOkresDeklaracji()
		{
			return _rok * 100 + _miesiac;
		}

		private int GetOkresDeklaracji_Kwartalny()
		{
			// Rounds the month up to its quarter's last month by integer division: month 5 gives
			// ((5-1)/3+1)*3 = 6, month 1 gives 3, month 12 gives 12.
			return _rok * 100 + (((_miesiac - 1) / 3) + 1) * 3;
		}


		/// <summary>
		/// From a fixed threshold period on, the declaration e-mail is preferred, then
		/// VatEmailPrzedstawiciel; if both are empty the stamp e-mail set earlier stays. For
		/// earlier periods the stamp e-mail is used directly.
		/// </summary>
		private void JPKProp_InitEmail()
		{
			string email = "";
			if (GetOkresDeklaracji() >= 201807)
			{
				email = PrzekazEmailPrzedstawiciela;
				if (email.Length == 0)
					email = _context.ConfigAccess.GetValue("VatEmailPrzedstawiciel");

				if (email.Length != 0)
					_config.Email = email;
			}
			else
			{
				email = _context.ConfigAccess.GetValue("F_PieczatkaEmail");
				_config.Email = email;
			}
		}

		/// <summary>
		/// Validation is on for any non-zero JPKSprawdzaniePlikow value.
		/// </summary>
		private void GenerujVAt_InitExportProperties()
		{
			_config.AutoValidate = _context.ConfigAccess.GetIntValue("JPKSprawdzaniePlikow") != 0;
			_config.BussinesObject = _context;
			_config.LoginComObject = _context.LoginData.Login;
		}

		/// <summary>
		/// Throws through KodUrzedu when the tax office code is empty. DataOd and DataDo span the
		/// whole month, e.g. month 2 of a leap year gives day 1 to day 29; a month outside 1-12
		/// makes the DateTime constructor throw.
		/// </summary>
		private void GenerujVAT_InitData()
		{
			_config.KodUrzedu = KodUrzedu();
			_config.CelZlozenia = CelZlozenia;

			_config.DataWytworzenia = DateTime.Now;
			_config.ZakresDat = true;

			_config.DataOd = new DateTime(_rok, _miesiac, 1);
			_config.DataDo = new DateTime(_rok, _miesiac, DateTime.DaysInMonth(_rok, _miesiac));

			_config.UwzglednijStawke_0 = _context.ConfigAccess.GetIntValue("VAT7_Wliczaj0");
			_config.WspolczynnikSprzedazy = Vat7WspolczynnikSprzedazy;
			_config.RozliczacVatNaliczonyBezSprzedazy = _context.ConfigAccess.GetIntValue("RozliczacVatNaliczonyBezSprz") != 0;
			_config.UwzgledniacSprzedazNiePodlegajacaVat = _context.ConfigAccess.GetIntValue("UwzgledniacSprzedazNiePodlegajacaVat") != 0;
			JPKProp_InitEmail();
		}

		private void GenerujJPKV7_InitData()
		{
			GenerujVAT_InitData();
			DateTime DataPLikuMin = new DateTime(2020, 10, 01);
			// DataWytworzenia becomes the later of now and a fixed minimum date written in the
			// code.
			DateTime dataOd = DateTime.Now < DataPLikuMin ? DataPLikuMin : DateTime.Now;
			_config.DataWytworzenia = dataOd;
			// Kwartalnie reads _config.DataDo, which GenerujVAT_InitData has just set.
			_config.Kwartalnie = Kwartalnie;
			_config.OsobaFizyczna = _context.ConfigAccess.GetIntValue("Osoba fizyczna") != 0;
			_config.Imie = _context.ConfigAccess.GetValue("FirmaImie");
			_config.Nazwisko = _context.ConfigAccess.GetValue("FirmaNazwaPelna");
			_config.DataUrodzenia = JPKProp_DataUrodzenia;
			_config.DataUrodzeniaAsString = JPKProp_DataUrodzeniaString;

			JPKProp_InitPhone();
		}

		private int CelZlozenia
		{
			get
			{
				// 0 when the clock is on or after a fixed cut-over date or the period year equals
				// a fixed year, else 1.
				if (DateTime.Now >= new DateTime(2018, 2, 01) || _rok == 2018)
					return 0;
				else
					return 1;
			}
		}

		public decimal Vat7WspolczynnikSprzedazy
		{
			get
			{
				// The ratio is computed for the year before the period year, e.g. a run for year Y
				// passes Y-1; the call is late-bound through dynamic, so a missing method fails
				// only at run time.
				int koniecFirmowegoOkresuIDU = _rok - 1;
				dynamic config = _config.JpkConfigInstance;
				decimal WspolczynnikSprzedazy = config.ObliczWspolczynnikSprzedazy(koniecFirmowegoOkresuIDU);

				return WspolczynnikSprzedazy;
			}
		}

		private string KodUrzedu()
		{
			string urzK = KodUrzaduSkarbowegoVAT7;
			if (String.IsNullOrEmpty(urzK))
				throw new Exception(Properties.Resources.JPKService_nalezy_uzupelnic_informacje_o_US_kodzie_dla_VAT_7);
			return urzK;
		}

		private string KodUrzaduSkarbowegoVAT7
		{
			get
			{
				// A failed object lookup is swallowed and treated as no office, giving an empty
				// code that KodUrzedu turns into the user-facing exception.
				int UrzId = this.UrzadSkarbowyIDVat7;
				IAdoSession sesja = _context.OptimaAccess.CreateSession();
				IUrzad urzad;
				try
				{
					urzad = (IUrzad)sesja.CreateObject("CDN.Urzedy", String.Format("Urz_UrzID={0}", UrzId));
				}
				catch
				{
					urzad = null;
				}
				if (urzad != null)
					return urzad.Kod;
				else
					return "";
			}
		}

		private int UrzadSkarbowyIDVat7
		{
			get
			{
				return _context.ConfigAccess.GetIntValue("FirmaUrzadSkarbowyVAT7");
			}
		}


		/// <summary>
		/// Falls back in order: the declaration element (only when DkNId is non-zero), then
		/// VatTelefonPrzedstawiciel, then FirmaTelefonVAT7.
		/// </summary>
		private void JPKProp_InitPhone()
		{
			string telefon = _config.DkNId != 0 ? GetTelefonFromDeklaracja() : string.Empty;
			if (telefon == string.Empty)
				telefon = _context.ConfigAccess.GetValue("VatTelefonPrzedstawiciel");
			if (telefon == string.Empty)
				telefon = _context.ConfigAccess.GetValue("FirmaTelefonVAT7");
			_config.Telefon = telefon;
		}

		private string GetTelefonFromDeklaracja()
		{
			string sql = $"select DkE_WartoscTekst from CDN.DeklNag join CDN.DeklElem on (DkN_DkNID = DkE_DkNID) where DkN_TypDeklar = 1 and DkN_Finalna = 1 and DkE_Numer = 15330 and DkN_DkNID = {_config.DkNId}";
			string telefon = _context.Data.SqlUtils.GetSqlString(sql);
			return telefon;
		}

		private bool Kwartalnie
		{
			get
			{
				// Reads the setting in force at DataDo, so DataDo must be set first.
				return _context.ConfigAccess.GetDefaultIntValue(@"/Firma/Księgowość/Deklaracje/Rozliczanie VAT kwartalnie", _config.DataDo) != 0;
			}
		}

		#region private_stuff

		/// <summary>
		/// Replaces each character Windows forbids in file names with an underscore, e.g. "A/B: C"
		/// becomes "A_B_ C", so a company name can serve as a folder name.
		/// </summary>
		private string JPKProp_Standarize(string s)
		{
			s = s.Replace('\\', '_');
			s = s.Replace('/', '_');
			s = s.Replace('?', '_');
			s = s.Replace(':', '_');
			s = s.Replace('*', '_');
			s = s.Replace('"', '_');
			s = s.Replace('>', '_');
			s = s.Replace('<', '_');
			s = s.Replace('|', '_');
			return s;
		}


		public int JpkVatFileVersion(string fileName)
		{
			return _jpk.JpkVatFileVersion(fileName);
		}


		/// <summary>
		/// Pass-through of e-Puap addresses held by the config.
		/// </summary>
		public string EPuapUrl1 => _config.EPuapUrl1;

		public string EPuapUrl1Opis => _config.EPuapUrl1Opis;

		public string EPuapUrl2 => _config.EPuapUrl2;

		public string EPuapUrl2Opis => _config.EPuapUrl2Opis;

		#endregion

		/// <summary>
		/// True only when every selected id is a VAT-type row (JPK_VAT, JPK_V7M or JPK_V7K); a
		/// duplicated id makes the count fall short of the array length, giving false.
		/// </summary>
		public bool JpkTypeVATxxCount(object[] selectedItems)
		{
			string sql = $"SELECT COUNT(JPK_Typ) FROM CDN.PlikiJPK WHERE JPK_JPKID IN ({String.Join(",", selectedItems.Select(item => ObjectExtensions2.ToInt(item)))}) AND JPK_Typ IN ('JPK_VAT', 'JPK_V7M', 'JPK_V7K') ";
			return _context.Data.SqlUtils.GetSqlInt(sql) == selectedItems.Length;
		}

		/// <summary>
		/// WHERE condition for active groups (null flag treated as 0) on which the current operator
		/// has a ban in CDN.GrupaZakazy; the type filter is added only when _typGrupy is not -1.
		/// </summary>
		private string ListaGrupZakazaneDlaOperatora(int _typGrupy)
		{
			var _warunek_grupy = _context.Data.Where.Condition()
				.And.Equals("IsNull(Gru_Flaga,0)", 0)
				.And.Equals("Gru_typ", _typGrupy, AppendIf.IsTrue, _typGrupy != -1)
				.And.Condition($@"exists (select * from CDN.GrupaZakazy where Grz_GruId = Gru_GruId and Grz_OpeId = {OperatorId})");
			return _warunek_grupy.ToString();
		}


		/// <summary>
		/// Names of banned groups of the given type, sorted by name.
		/// </summary>
		public List<string> GrupyZakazane(int _typGrupy)
		{
			return _context.Data.SqlUtils.GetList(@"select Gru_Nazwa from CDN.Grupy WHERE " + ListaGrupZakazaneDlaOperatora(_typGrupy) +
				@" ORDER BY Gru_Nazwa");
		}

		/// <summary>
		/// Checks group types 1 and 2, querying type 2 only when type 1 finds none. On any ban it
		/// throws when asked, otherwise optionally shows the no-grant message, and returns true.
		/// </summary>
		public bool OperatorMaZakazyDoGrupVAT(bool _throwException, bool _showErrorInfo = false)
		{
			if (GrupyZakazane(1).Count > 0 || GrupyZakazane(2).Count > 0)
			{
				if (_throwException)
				{
					throw new OptimaMessageException(OptimaMessageId.OperatorNoGrant);
				}
				if (_showErrorInfo)
				{
					_context.MessageShower.ShowMessage(OptimaMessageId.OperatorNoGrant);
				}
				return true;
			}
			return false;
		}

		public int OperatorId => _context.LoginData.OperatorId;
	}
}
