/*
 * Builds a temporary ZIP of diagnostic data for the program. The archive holds files under Optima,
 * BR and Deklaracje. The Optima group covers the log4net directory, the environment settings file
 * and files generated here: a Windows updates list, view settings and an SOA export.
 * PrepareZipLogFile drives the flow, and the generated files live as TemporaryFile objects in
 * _tempFiles. AddItemToOptimaLogs fills _tempFiles and AddOptimaLogsToZipper reads it, so a
 * caller's own items must be added before PrepareZipLogFile. Dispose disposes the extra files and
 * also the returned ZIP.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.FileService;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using Optima.Common.View.WinForms.Zip;
using Optima.ERP;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using log4net;

namespace Optima.Common.View.WinForms.Log {
  /// <summary>
  /// Klasa pomocnicza do tworzenia pliku ZIP z plikiem log4net i dodatkowymi informacjami uzupełniającymi.
  /// </summary>
  public class LogZipper : IDisposable {
    private static readonly ILog Log = LogManager.GetLogger(typeof(LogZipper));

    /// <summary>
    /// Extra generated files. Each one is zipped under Optima and disposed with this object.
    /// </summary>
    private readonly TemporaryFileCollection _tempFiles;
    /// <summary>
    /// Set by PrepareZipLogFile and returned to the caller, but it is still disposed in Dispose.
    /// </summary>
    private TemporaryFile _temporaryFileZip;
    private readonly OptimaContext _context;

    /// <summary>
    /// Builds a SQL condition on SloG_DatabaseGuid for the logged-in firm. The GUID has its leading
    /// and trailing braces trimmed and is upper-cased. When OptimaAccess.CIV is false, rows with an
    /// empty GUID are also matched through an OR.
    /// </summary>
    private string _generateFilterSloG() {
      const string property = "SloG_DatabaseGuid";
      var dbGuid = _context.LoginData.Login.Firm.GUID.Trim('{').Trim('}');
      var filter = $"({property} = {dbGuid.ToUpper().ToSql()})";
      if (!_context.OptimaAccess.CIV) {
        filter = $"({filter} OR ({property} = {string.Empty.ToSql()}))";
      }
      return filter;
    }

    /// <summary>
    /// Klasa pomocnicza do tworzenia pliku ZIP zawierającego plik log4net oraz dodatkowe informacje uzupełniające.
    /// </summary>
    public LogZipper(OptimaContext context) {
      _context = context;
      _tempFiles = new TemporaryFileCollection();
    }

    /// <summary>
    /// Metoda tworzy plik ZIP z plikami dziennika.
    /// </summary>
    /// <param name="logsDirectory">Katalog z plikami dziennika.</param>
    /// <param name="zipFileName">Nazwa pliku zip.</param>
    /// <returns>Plik tymczasowy zip z plikami dziennika.</returns>
    public TemporaryFile PrepareZipLogFile(string logsDirectory, string zipFileName) {
      _temporaryFileZip = new TemporaryFile(zipFileName);

      // The Zipper is disposed before the stream, so the archive is finished before the file
      // closes. The Optima files are added first, then BR, then Deklaracje.
      using (FileStream stream = _temporaryFileZip.FileInfo.OpenWrite()) {
        using (var zipper = new Zipper(stream)) {
          AddOptimaLogsToZipper(zipper, logsDirectory);
          _addBrLogsToZipper(zipper);
          _addDeklracjeLogsToZipper(zipper);
        }
      }

      Log.Info($@"Utworzono plik zip {zipFileName} zawierający logi programu");
      return _temporaryFileZip;
    }

    /// <summary>
    /// Dodaje plik z zawartością do tworzonego pliku komprymowanego z logami.
    /// </summary>
    /// <param name="fileName">Nazwa pliku w tworzonym pliku zip.</param>
    /// <param name="content">Zawartość pliku.</param>
    /// <returns>Plik z dodatkowymi informacjami.</returns>
    public TemporaryFile AddItemToOptimaLogs(string fileName, string content) {
      // The file is registered before anything is written, so it is zipped and disposed even with
      // empty content. With null or empty content nothing is written here, which lets callers fill
      // the path themselves.
      var tempItem = new TemporaryFile(fileName);
      _tempFiles.Add(tempItem);
      if (!string.IsNullOrEmpty(content)) {
        File.WriteAllText(tempItem.FileInfo.FullName, content);
      }

      return tempItem;
    }

    private void AddOptimaLogsToZipper(Zipper zipper, string optimaLogsFolderPath) {
      var files = new List<FileInfo>();

      // The Windows updates list is collected whether or not an operator is logged in.
      _addWindowsUpdatesLog();
      try {
        // View settings and the SOA export need a logged-in operator. A DbException that
        // HandleSqlOpenConnectionException accepts as a connection failure is swallowed, so the
        // ZIP is still built without those files; any other DbException is rethrown.
        if (this._context.GetLoggedOperatorId() != null) {
          // The view settings export is run through MainThreadInvoker on the main thread.
          this._context.MainThreadInvoker.Invoke((System.Action) (() => this._addApplicationSettings()));
          this._addSoaLog();
        }
      }
      catch (DbException ex) {
        bool sqlOpenConnectionException = ex.HandleSqlOpenConnectionException();
        if (!sqlOpenConnectionException)
          throw;
      }

      _addEnvironmentSettingsFile(files);

      files.AddRange(_getFilesFromOptimaLogsDirectory(optimaLogsFolderPath));

      // Temp files are added last, after every generator above has run.
      files.AddRange(_tempFiles.Select(f => f.FileInfo));

      zipper.AddFiles("Optima", files.ToArray());
      Log.Info(@"Dodano logi Optimy do pliku z logami");
    }

    private void _addBrLogsToZipper(Zipper zipper) {
      // Resolves to the roaming app-data folder. If the folder is missing, this is only logged and
      // the ZIP is built without it.
      var brLogsFolderPath = Environment.ExpandEnvironmentVariables(@"%appdata%\Dalnerix\BR\Logs");
      if (Directory.Exists(brLogsFolderPath)) {
        DirectoryInfo brDirInfo = new DirectoryInfo(brLogsFolderPath);
        zipper.AddDirectoryContent(brDirInfo, "BR");
        Log.Info(@"Dodano logi BR do pliku z logami");
      }
      else {
        Log.Info($@"Nie dodano logów BR. Nie znaleziono folderu {brLogsFolderPath}");
      }
    }

    private void _addDeklracjeLogsToZipper(Zipper zipper) {
      // Resolves to the local app-data folder, and a missing folder is handled the same way as for
      // BR.
      var logsFolderPath = Environment.ExpandEnvironmentVariables(@"%localappdata%\Dalnerix Formularze Podatkowe");
      if (Directory.Exists(logsFolderPath)) {
        DirectoryInfo firDir = new DirectoryInfo(logsFolderPath);
        zipper.AddDirectoryContent(firDir, "Deklaracje");
        Log.Info(@"Dodano logi Deklaracji do pliku z logami");
      }
      else {
        Log.Info($@"Nie dodano logów Deklaracji. Nie znaleziono folderu {logsFolderPath}");
      }
    }

    private void _addWindowsUpdatesLog() {
      const string windowsUpdatesFileName = "Aktualizacje.txt";
      AddItemToOptimaLogs(windowsUpdatesFileName, WindowsUpdates.GetWindowsUpdatesString());
      Log.Info($@"Dodano plik z informacjami o aktualizacjach systemu Windows {windowsUpdatesFileName}");
    }

    private void _addApplicationSettings() {
      const string viewSettingsFileName = "UstawieniaWidoku.xml";
      TemporaryFile viewSettingsTemporaryFile = AddItemToOptimaLogs(viewSettingsFileName, string.Empty);
      // If the export reports failure, the placeholder is removed from _tempFiles and disposed so
      // that it is not zipped.
      if (!ViewSettingsStorage.ExportViewSettings(viewSettingsTemporaryFile.FileInfo.FullName, true)) {
        _tempFiles.Remove(viewSettingsTemporaryFile);
        viewSettingsTemporaryFile.Dispose();
        return;
      }
      Log.Info($@"Dodano plik z ustawieniami widoku {viewSettingsFileName}");
    }

    private IEnumerable<FileInfo> _getFilesFromOptimaLogsDirectory(string logsDirectory = "") {
      // An empty or null argument falls back to the log4net logs directory. If that is empty too,
      // no files are returned. GetFiles lists only the top level.
      var logsPath = StringExtensions.IsNullOrEmpty(logsDirectory) ? log4netExtensions.LogManagerExtensions.GetLogsDirectory() : logsDirectory;
      return string.IsNullOrEmpty(logsPath) 
        ? new FileInfo[] {}
        : Directory.GetFiles(logsPath).Select(f => new FileInfo(f));
    }

    private void _addEnvironmentSettingsFile(ICollection<FileInfo> files) {
      var environmentSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        ErpResources.EnvironmentSettingsFilePath);

      if (File.Exists(environmentSettingsPath)) files.Add(new FileInfo(environmentSettingsPath));
    }

    private void _addSoaLog() {
      // The yyMMdd_HHmmss stamp makes the name unique to the second.
      var soaLog = "SerwisOperacjiAutomatycznych_" + DateTime.Now.ToString("yyMMdd_HHmmss") + ".xlsx";
      TemporaryFile soaTemporaryFile = AddItemToOptimaLogs(soaLog, string.Empty);
      // Data comes from the global OptimaContext.Instance, while the filter is built from the
      // context passed to the constructor.
      SoaLogs.ExportDataToFiles((IOptimaDataContext) Optima.Common.Logic.OptimaContext.Instance, soaTemporaryFile.FileInfo.FullName, _generateFilterSloG());
      Log.Info($@"Dodano plik z logami Systemu Operacji Automatycznych {soaLog}");
    }

    public void Dispose() {
      // The ZIP field is null if PrepareZipLogFile was never called, hence the null checks.
      _tempFiles?.Dispose();
      _temporaryFileZip?.Dispose();
    }
  }
}
