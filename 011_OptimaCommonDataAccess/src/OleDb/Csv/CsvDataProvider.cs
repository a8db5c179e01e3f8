using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Optima.Common.DataAccess.OleDb.Csv
{
	/// <summary>
	/// Provider danych plików CSV
	/// </summary>
	public class CsvDataProvider : OleDbDataProvider
	{
		/// <summary>
		/// Informuje, czy użyty plik pośredni ma być usunięty przy rozpadzie obiektu
		/// </summary>
		private bool deleteTemp;
		/// <summary>
		/// Set by GetCsvDirectory; it is the file name used in the SELECT and the temporary copy
		/// removed in Dispose.
		/// </summary>
		private string csvFileName;
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(CsvDataProvider));

        /// <summary>
        /// Tworzy domyślny obiekt klasy CsvDataProvider.
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku.</param>
        public CsvDataProvider(string filePath)
            : this(filePath, true, ',')
        { }
        /// <summary>
        /// Tworzy obiekt klasy CsvDataProvider.
        /// </summary>
        /// <param name="filePath">ścieżka do pliku.</param>
        /// <param name="header">Informuje, czy plik posiada nagłówek.</param>
        /// <param name="delimiter">Delimiter pliku CSV</param>
        public CsvDataProvider(string filePath, bool header, char delimiter)
        {
            ProviderString = "Microsoft.ACE.OLEDB.12.0";
			// This must run before ExtendedPropertiesString is set, because it sets csvFileName
			// and deleteTemp.
			DataSourceString = PrepareDataSource(filePath, delimiter);

            // For example header true and ';' give "text;HDR=Yes;FMT=Delimited(;)".
            ExtendedPropertiesString = string.Format("text;HDR={0};FMT=Delimited({1})", header ? "Yes" : "No", delimiter);
		}

        public override void Dispose()
        {
            base.Dispose();

            // The directory and file name point at the temporary copy only when deleteTemp is set,
            // so the caller's own file is never deleted.
            var fullPath = Path.Combine(DataSourceString, csvFileName);
            if (deleteTemp && File.Exists(fullPath))
            {
                try
                {
                    // A failed delete is ignored so disposal does not throw.
                    File.Delete(fullPath);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Przygotowuje plik do odczytu i tworzy dla niego plik schema.ini.
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku.</param>
        /// <param name="delimiter">Separator kolumn w pliku.</param>
        /// <returns>Katalog z plikiem do odczytu.</returns>
        private string PrepareDataSource(string filePath, char delimiter)
        {
            string directory = GetCsvDirectory(filePath);
            // csvFileName is set inside GetCsvDirectory, so that call has to come first.
            MakeSchemaIniFile(Path.Combine(directory, csvFileName), delimiter);
            return directory;
        }

	    /// <summary>
		/// Tworzy plik schema.ini.
		/// </summary>
		/// <param name="filePath">Ścieżka do pliku.</param>
		/// <param name="delimiter">Separator kolumn w pliku.</param>
		protected virtual void MakeSchemaIniFile(string filePath, char delimiter)
		{ }
        /// <summary>
        /// Sprawdza rozszerzenie pliku dla poprawnego dzialania sterownika - w przypadku nieakceptowanego rozszerzenia kopiuje plik do pliku tymczasowego z rozszerzeniem .csv i
        /// usuwa go przy zwolnieniu obiektu widzacego ten plik
        /// </summary>
        /// <param name="filePath">ścieżka do pliku</param>
        /// <returns>katalog pliku z odpowiednim rozszerzeniem</returns>
        [Localizable(false)]
        private string GetCsvDirectory(String filePath)
        {            
            string[] acceptableFileExtensions = { "CSV", "TXT", "ASC", "TAB", "HTM", "HTML" };
            string extFile = Path.GetExtension(filePath);
            // The text driver rejects other extensions, so such files are copied to a temporary
            // .csv file that is later deleted.
            if (string.IsNullOrEmpty(extFile) || !acceptableFileExtensions.Contains(extFile.ToUpperInvariant()))
            {
                extFile = "csv";
                deleteTemp = true;

            }

            csvFileName = Path.GetFileName(filePath);
            if (deleteTemp)
            {
                // GetTempFileName creates an empty .tmp file; the copy is written under the same
                // name with the new extension and the .tmp file is removed.
                string tmpFilePath = Path.GetTempFileName();
                string fileName = tmpFilePath;
                fileName = Path.ChangeExtension(fileName, extFile);
                if (filePath != null)
                {
                    File.Copy(filePath, fileName);
                    if (File.Exists(tmpFilePath))
                    {
                        File.Delete(tmpFilePath);
                    }
                    csvFileName = Path.GetFileName(fileName);
                    return Path.GetDirectoryName(fileName);
                }                
            }
            return Path.GetDirectoryName(filePath);
        }
		/// <summary>
		/// Ładuje dane z pliku.
		/// </summary>
		/// <returns></returns>
		public DataTable LoadData()
		{
			_logger.Debug("CsvDataProvider - loadData");
			_logger.Debug(ConnectionString);
			
			string cmdSelect = String.Format("SELECT * FROM [{0}]", csvFileName);
			DataSet ds = ExecuteSelectCommand(cmdSelect);
			if (ds != null)
			{
				// Only the first table of the result is returned.
				return ds.Tables[0];
			}
			else
			{
				return null;
			}
		}
	}
}
