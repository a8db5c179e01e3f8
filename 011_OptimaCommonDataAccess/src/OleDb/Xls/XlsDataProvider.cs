/*
 * Reads and writes Excel workbooks through OLE DB by turning sheet operations into SQL-like text
 * commands over the connection inherited from OleDbDataProvider. The constructor picks the
 * provider string and the "Excel x;HDR=Yes" extended properties from the file format, which can be
 * guessed from the file extension. TryOpenConection may fall back to the 5.0 properties when
 * opening fails. Each sheet-level method first rewrites the sheet name, replacing '.' with '#'.
 * The column-search methods open the connection if needed and always close it when they finish,
 * and one of them records per-sheet missing columns in MissingColumns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.OleDb.Xls
{
	/// <summary>
	/// Provider danych dla arkusza kalkulacyjnego (Excel).
	/// </summary>
	public class XlsDataProvider : OleDbDataProvider
	{
		/// <summary>
		/// The {0} slot takes a version string, so "8.0" yields "Excel 8.0;HDR=Yes". HDR=Yes makes
		/// the first row supply the column names.
		/// </summary>
		private static readonly string ExtendedPropertiesFormat = "Excel {0};HDR=Yes";
		private static readonly string XlsProviderString = "Microsoft.ACE.OLEDB.12.0";
		private static readonly string XlsMinorVer = "5.0";
		private static readonly string XlsExtendedPropertiesString = "8.0";
		private static readonly string XlsxExtendedPropertiesString = "12.0 Xml";
	    private static readonly string XlsbExtendedPropertiesString = "12.0";
		private static readonly string CreateSheetCommandFormat = "CREATE TABLE [{0}] ({1})";
        private static readonly string FieldFormat = "[{0}] {1}";
        private static readonly string DropSheetCommandFormat = "DROP TABLE [{0}]";
        private static readonly string InsertCommandFormat = "INSERT INTO [{0}] VALUES ({1})";
		/// <summary>
		/// The trailing $ addresses the whole sheet, so "Dane" becomes "SELECT * FROM [Dane$]".
		/// </summary>
		protected static readonly string SelectCommandText = "SELECT * FROM [{0}$]";
	    /// <summary>
	    /// Column type used by CreateSheet for any .NET type that has no entry in TypeMapping.
	    /// </summary>
	    private static readonly string MemoFieldInfo = "MEMO";

		#region private static Dictionary<Type, string> TypeMapping

		/// <summary>
		/// Maps .NET types to column types for CreateSheet. InsertIntoSheet also uses it to decide
		/// which values go unquoted. For example, a decimal becomes DOUBLE, while a Guid gets no
		/// entry here and is treated as text.
		/// </summary>
		[Localizable(false)]
		private static readonly Dictionary<Type, string> TypeMapping = new Dictionary<Type, string>
		{
			{typeof(string), "TEXT"},
			{typeof(int), "INT"},
			{typeof(uint), "INT"},
			{typeof(long), "LONG"},
			{typeof(ulong), "LONG"},
			{typeof(short), "INT"},
			{typeof(ushort), "INT"},
			{typeof(byte), "BYTE"},
			{typeof(sbyte), "BYTE"},
			{typeof(float), "SINGLE"},
			{typeof(double), "DOUBLE"},
			{typeof(decimal), "DOUBLE"},
			{typeof(DateTime), "DATETIME"},
			{typeof(bool), "YESNO"}
		};

		#endregion

		/// <summary>
		/// Format currently applied. ProviderString and ExtendedPropertiesString are derived from
		/// it in the XlsFormat setter.
		/// </summary>
		private XlsFileFormat xlsFormat;
		/// <summary>
		/// Stays true until the constructor finishes, which forces the XlsFormat setter to
		/// recompute the connection strings even when the value equals the field's current value.
		/// </summary>
		private bool settingXlsFormat = true;
        /// <summary>
        /// Set only when the caller passed Guess. It enables the retry with other extended
        /// properties in TryOpenConection.
        /// </summary>
        private bool guessXlsFormat;
        /// <summary>
        /// Null until SheetsWithAllThatColumnName runs for the first time. Each call to that method
        /// replaces its contents.
        /// </summary>
        private Dictionary<string, List<string>> _missingColumns;

		/// <summary>
		/// Tworzy domyslny obiekt klasy XlsDataProvider
		/// </summary>
		/// <param name="filePath">Sciezka pliku do otwarcia z dostepem do danych.</param>
		public XlsDataProvider(string filePath)
			: this(filePath, XlsFileFormat.Xls)
		{ }
		
		/// <summary>
		/// Tworzy obiekt klasy XlsDataProvider.
		/// </summary>
		/// <param name="filePath">Sciezka pliku do otwarcia z dostepem do danych.</param>
		/// <param name="xlsFormat">Wersja pliku Xls</param>
		public XlsDataProvider(string filePath, XlsFileFormat xlsFormat)
		{
			if (xlsFormat == XlsFileFormat.Guess)
			{
				// Guess is resolved to a concrete format before XlsFormat is assigned, because the
				// setter's switch has no branch for Guess.
				xlsFormat = GuessXlsFormat(filePath);
				guessXlsFormat = true;
			}
			this.XlsFormat = xlsFormat;
		    DataSourceString = filePath;
			// From here on, the setter rebuilds the strings only when the format actually changes.
			settingXlsFormat = false;
		}

        /// <summary>
        /// Gdy xlsFormat jest ustawione na XlsFileFormat.Guess, format pliku jest ustalany na podstawie rozszerzenia.
        /// Gdy otwarcie połączenia się nie powiedzie, metoda próbuje zastosować zamienne właściwości rozszerzone.
        /// </summary>
        public void TryOpenConection()
        {
            if (guessXlsFormat)
            {
                try
                {
                    // First attempt uses the properties derived from the guessed format.
                    OpenConnection();
                }
                catch (OleDbException ex)
                {
                    // Only this specific error code triggers the retry. Any other OleDbException
                    // on the first attempt ends the method without rethrowing.
                    if (ex.ErrorCode == -2147467259)
                    {
                        // Switches the extended properties to "Excel 5.0;HDR=Yes" before the
                        // second attempt.
                        ChangeExtendedProperties();
                        try
                        {
                            OpenConnection();
                        }
                        catch (OleDbException ex2)
                        {
                            // A second failure with the same code becomes an ApplicationException.
                            // Other codes return without an open connection.
                            CheckIsBadFileFormat(ex2);
                        }
                    }
                }
            }
            else
            {
                // With an explicit format, no retry is made, and any exception from OpenConnection
                // reaches the caller.
                OpenConnection();
            }
        }

        private void CheckIsBadFileFormat(ExternalException ex)
        {
            // Exceptions with other codes are returned from quietly rather than thrown.
            if (ex.ErrorCode != -2147467259)
                return;
            ChangeExtendedProperties();
            // The provider's message is embedded in the localized resource text.
            throw new ApplicationException(string.Format(Resources.XlsDataProvider_CheckBadFileFormatException, ex.Message));
        }

        private void ChangeExtendedProperties()
        {
            var version = XlsMinorVer;
            // Nothing is changed when no provider string is set, for example after a format the
            // setter does not recognize.
            if (!string.IsNullOrEmpty(version) && !string.IsNullOrEmpty(this.ProviderString))
                this.ExtendedPropertiesString = string.Format(ExtendedPropertiesFormat, version);
        }

		/// <summary>
		/// Wersja zarządzanego pliku XLS
		/// </summary>
		public XlsFileFormat XlsFormat
		{
			get { return xlsFormat; }
			set
			{
				// Assigning the same format again after construction is a no-op, so the strings
				// are not reset.
				if (value != xlsFormat || settingXlsFormat)
				{
					xlsFormat = value;
					// Both strings are cleared first, so a format outside the three cases leaves
					// them empty.
					ProviderString = String.Empty;
					ExtendedPropertiesString = String.Empty;

					string pString = String.Empty;
					string pVersion = String.Empty;
					switch (xlsFormat)
					{
						case XlsFileFormat.Xls:
							pString = XlsProviderString;
							pVersion = XlsExtendedPropertiesString;
                            break;
						// Example: Xlsx gives ExtendedPropertiesString "Excel 12.0 Xml;HDR=Yes"
						// with the same provider string that Xls uses.
						case XlsFileFormat.Xlsx:
							pString = XlsProviderString;
							pVersion = XlsxExtendedPropertiesString;
                            break;
                        case XlsFileFormat.Xlsb:
                            pString = XlsProviderString;
                            pVersion = XlsbExtendedPropertiesString;
                            break;
                    }

					// The strings are assigned only when both parts were found in the switch.
					if (!String.IsNullOrEmpty(pVersion) && !String.IsNullOrEmpty(pString))
					{
						ExtendedPropertiesString = String.Format(ExtendedPropertiesFormat, pVersion);
						ProviderString = pString;
					}
				}
			}
		}

		/// <summary>
		/// Tworzy w arkuszu tabele o podanych kolumnach.
		/// </summary>
		/// <param name="sheetName">Nazwa arkusza.</param>
		/// <param name="columns">Opisy kolumn.</param>
		[Localizable(false)]
		public void CreateSheet(string sheetName, XlsDataColumnInfo[] columns)
		{
			// Fixing the name here keeps CREATE and DROP pointed at the same name that
			// InsertIntoSheet and LoadData will use.
			sheetName = GetFixedSheetName(sheetName);

            StringBuilder fieldsBuilder = new StringBuilder();
			foreach (XlsDataColumnInfo column in columns)
			{
				if (fieldsBuilder.Length > 0)
				{
					fieldsBuilder.Append(", ");
				}

                string sType;
                // Unmapped column types fall back to MEMO. Example: Name:string and Qty:int build
                // "[Name] TEXT, [Qty] INT".
                if (!TypeMapping.TryGetValue(column.DataType, out sType))
					sType = MemoFieldInfo;

				string field = String.Format(FieldFormat, column.Name, sType);
				fieldsBuilder.Append(field);
			}

		    // The sheet is dropped before it is created, so calling CreateSheet twice replaces the
		    // sheet instead of failing.
		    string deleteCommand = string.Format(DropSheetCommandFormat, sheetName);
            try
            {
                ExecuteNonQueryCommand(deleteCommand);
            }
            catch (OleDbException ex)
            {
                // Only the error code expected when the sheet does not exist yet is ignored. Every
                // other failure is rethrown.
                if (ex.ErrorCode != -2147217865)
                    throw;
            }
		    string command = string.Format(CreateSheetCommandFormat, sheetName, fieldsBuilder.ToString());
            ExecuteNonQueryCommand(command);
		}

		/// <summary>
		/// Dodaje dane do arkusza w kolumny.
		/// </summary>
		/// <param name="sheetName">Nazwa arkusza.</param>
		/// <param name="values">Dodawane dane (kolumna po kolumnie).</param>
		[Localizable(false)]
		public void InsertIntoSheet(string sheetName, object[] values)
		{
			sheetName = GetFixedSheetName(sheetName);

			StringBuilder valuesBuilder = new StringBuilder();
			// Values are written positionally, so their order and count must match the columns
			// from CreateSheet.
			foreach (object obj in values)
			{
				if (valuesBuilder.Length > 0)
				{
					valuesBuilder.Append(", ");
				}

				// value is non-null only for strings. Any other object takes the conversion branch
				// below.
				string value = obj as string;
				string valueString = String.Empty;
				if (obj != null && obj != DBNull.Value)
				{
					if (!String.IsNullOrEmpty(value))
					{
						// Apostrophes are doubled so they survive inside the quoted literal:
						// O'Neil becomes O''Neil.
						valueString = value.Replace("'", "''");
					}
					else
					{
                        IConvertible conv = obj as IConvertible;
                    
                        if (conv != null)
                        {
					        // Dates are written in the current culture. Numbers use the invariant
					        // culture, so 3.5 always gets a '.' separator.
					        CultureInfo culture = obj is DateTime ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
					        valueString = conv.ToString(culture);
                        }
                        else
                        {
                            valueString = obj.ToString();
                        }
                        valueString = (valueString ?? String.Empty).Replace("'", "''");
					}
					// Strings, dates and types not found in TypeMapping are quoted. Mapped numbers
					// and bools stay bare, so true is written as True.
					if (!String.IsNullOrEmpty(value) || obj is DateTime || !TypeMapping.ContainsKey(obj.GetType()))
					{
						valueString = "'" + valueString + "'";
					}
				}
				// Null, DBNull and any value that converts to an empty string, including "", are
				// all written as NULL.
				if (string.IsNullOrEmpty(valueString))
				{
					valuesBuilder.Append("NULL");
				}
				else
				{
					valuesBuilder.Append(valueString);
				}
			}

			// Example: {"O'Neil", 3.5, null} into "Dane" gives "INSERT INTO [Dane] VALUES
			// ('O''Neil', 3.5, NULL)".
			string command = String.Format(InsertCommandFormat, sheetName, valuesBuilder.ToString());
			ExecuteNonQueryCommand(command);
		}

		/// <summary>
		/// Laduje dane z podanego arkusza.
		/// </summary>
		/// <param name="sheetName">Nazwa arkusza.</param>
		/// <returns>Laudje dane z podanego arkusza.</returns>
		[Localizable(false)]
		public DataSet LoadData(string sheetName)
		{
			sheetName = GetFixedSheetName(sheetName);

			string cmdSelect = string.Format(SelectCommandText, sheetName);
		    try
		    {
		        return ExecuteSelectCommand(cmdSelect);
		    }
		    catch (OleDbException)
		    {
                // Retries once with underscores turned into spaces, so "Moje_Dane" also finds a
                // sheet named "Moje Dane". Any error from that second select reaches the caller.
                if (sheetName.Contains("_"))
                {
                    sheetName = sheetName.Replace('_', ' ');
                    cmdSelect = string.Format(SelectCommandText, sheetName);
                    return ExecuteSelectCommand(cmdSelect);
                }
                // Names without an underscore rethrow the original exception.
                throw;
		    }
		}

		/// <summary>
		/// Pobiera nazwę pierwszego arkusza w pliku
		/// </summary>
		/// <returns></returns>
		[Localizable(false)]
		public string GetFirstSheetName()
		{
			DataTable dt;
			// An open connection is reused. Otherwise a short-lived one is opened and then
			// disposed by the using block.
			if (ActiveConnection != null)
			{
				dt = ActiveConnection.GetSchema("Tables");
			}
			else
			{
				using (OleDbConnection connection = new OleDbConnection(ConnectionString))
				{
					connection.Open();
					dt = connection.GetSchema("Tables");
				}
			}
			string sheetName = String.Empty;
			// Takes the first row of the provider's "Tables" schema. The result depends on the
			// order in which the provider lists the sheets.
			DataRow row = dt.Rows[0];
			if (row != null)
			{
				// Quotes and the trailing $ are stripped, so "'Dane 1$'" is returned as "Dane 1".
				sheetName = ExtractSheetName(row.GetStringOrDefault("TABLE_NAME"));
			}
			return sheetName;
		}

		/// <summary>
		/// Sprawdza, czy arkusz o podanej nazwie istnieje w skoroszycie
		/// </summary>
		/// <param name="sheetName"></param>
		/// <returns></returns>
		public bool SheetExists(string sheetName)
		{
			bool result = false;

			DataTable dt;
			var notEncodedSheetName = GetFixedSheetName(sheetName);
			// The underscore-to-space variant mirrors the retry in LoadData, so a name that
			// LoadData can read also counts as existing.
			var encodedSheetName = notEncodedSheetName.Replace('_', ' ');
            if (ActiveConnection != null)
			{
				dt = ActiveConnection.GetSchema("Tables");
			}
			else
			{
				using (OleDbConnection connection = new OleDbConnection(ConnectionString))
				{
					connection.Open();
					dt = connection.GetSchema("Tables");
				}
			}
            foreach (DataRow row in dt.Rows)
			{
				string currentTableName = (string)row["TABLE_NAME"];
				currentTableName = ExtractSheetName(currentTableName);
                // Names are compared exactly after extraction, so letter case matters here.
                if (currentTableName == notEncodedSheetName || currentTableName == encodedSheetName)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		[Localizable(false)]
		private string ExtractSheetName(string sheetName)
		{
		    // Quotes are removed before the $ check because the provider returns quoted names as
		    // "'Name$'" with the $ inside the quotes.
		    if (sheetName.StartsWith("'") && sheetName.EndsWith("'"))
		    {
		        sheetName = sheetName.Substring(1, sheetName.Length - 2);
		    }
			if (sheetName.EndsWith("$"))
			{
				sheetName = sheetName.Substring(0, sheetName.Length - 1);
			}
		    return sheetName;
		}

		/// <summary>
		/// Wyrażenie nie może zawierać znaków , .
		/// </summary>
		/// <param name="sheetName"></param>
		/// <returns></returns>
		private string GetFixedSheetName(string sheetName)
		{
            // Only '.' is rewritten. Example: "Q1.2024" becomes "Q1#2024".
            return sheetName.Replace('.', '#');
		}

		/// <summary>
		/// Pobiera format pliku xls na podstawie rozszerzenia pliku
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		[Localizable(false)]
		private XlsFileFormat GuessXlsFormat(string filePath)
		{
			XlsFileFormat fileFormat = XlsFileFormat.Xls;
			string lowerPath = filePath.ToLower();
			// Matching ignores case and does not require a dot. Anything other than xlsx, xlsm or
			// xlsb, including an unknown extension, stays Xls.
			if (lowerPath.EndsWith("xlsx") || lowerPath.EndsWith("xlsm"))
			{
				fileFormat = XlsFileFormat.Xlsx;
            }
            else if (lowerPath.EndsWith("xlsb"))
            {
                fileFormat = XlsFileFormat.Xlsb;
            }
			return fileFormat;
		}

        /// <summary>
        /// W wybranym pliku wyszukuje arkusze, które zawierają którąkolwiek z podanych kolumn.
        /// </summary>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String)"), Localizable(false)]
        public List<string> SheetsWithGivenColumnName(List<string> columnNames)
        {
            List<string> result = new List<string>();
            try
            {
                // Opens the connection only if none is active. The finally block closes it either
                // way, including one the caller opened.
                if (ActiveConnection == null)
                    TryOpenConection();
                if (ActiveConnection != null)
                {
                    var tables = ActiveConnection.GetSchema("Tables");
                    foreach (DataRow dataRow in tables.Rows)
                    {
                        string tableName = dataRow.GetStringOrDefault("TABLE_NAME");
                        string sheetName = tableName;
                        // Lista zwraca nazwy arkusza bez znaku $, dlatego usuwam go z pobranej wartości
                        int indexOfDollarSymbol = sheetName.IndexOf("$", StringComparison.Ordinal);
                        if (indexOfDollarSymbol != -1)
                        {
                            string tmp = sheetName.Sub(indexOfDollarSymbol + 1, 40); //fragment "$..." 
                            // Accepts only tables whose name ends at the $ or at a closing
                            // apostrophe after it, so names with text after the $ are skipped.
                            if (tmp.Length <= 0 || (tmp.Length == 1 && tmp.Equals("'")))
                            {
                                sheetName = sheetName.Sub(0, indexOfDollarSymbol);
                                if (sheetName.StartsWith("'"))
                                {
                                    sheetName = sheetName.Substring(1);
                                }                            
                                // The restriction array filters the "Columns" schema by its third
                                // field, the table name, so only this sheet's columns come back.
                                var columns = ActiveConnection.GetSchema("Columns", new[] { null, null, tableName, null });

                                // Schema names are lowercased, while the entries in columnNames
                                // are compared as given, so only lowercase entries can match.
                                var matchingColumns = from DataRow colRow in columns.Rows where columnNames.Contains(colRow.GetStringOrDefault("COLUMN_NAME").ToLower()) select colRow;
                                foreach (DataRow matchingColumn in matchingColumns)
                                {
                                    // AddIfNotContains adds the sheet once, however many of its
                                    // columns match.
                                    result.AddIfNotContains(sheetName);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        public Dictionary<string, List<string>> MissingColumns
        {
            get { return _missingColumns; }
            // Only ClearMissingColumns assigns this, from inside the class.
            private set { _missingColumns = value; }
        }

        /// <summary>
		/// W wybranym pliku wyszukuje arkusze, które zawierają wszystkie podane kolumny.
        /// Nie jest sprawdzana wielkość liter w nazwie. Np.
        /// "Nazwa" == "NazWa"
		/// </summary>
		/// <param name="columnNames"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String)"), Localizable(false)]
        public List<string> SheetsWithAllThatColumnName(List<string> columnNames)
        {
            // Must run before the loop so that results from an earlier call are not mixed into
            // this one.
            ClearMissingColumns();
            List<string> result = new List<string>();
            var colNames = columnNames.ToList();
            try
            {
                if (ActiveConnection == null)
                    TryOpenConection();
                if (ActiveConnection != null)
                {
                    var tables = ActiveConnection.GetSchema("Tables");
                    foreach (DataRow dataRow in tables.Rows)
                    {
                        string tableName = dataRow.GetStringOrDefault("TABLE_NAME");
                        string sheetName = tableName;
                        // Lista zwraca nazwy arkusza bez znaku $, dlatego usuwam go z pobranej wartości
                        int indexOfDollarSymbol = sheetName.IndexOf("$", StringComparison.Ordinal);
                        if (indexOfDollarSymbol != -1)
                        {
                            string tmp = sheetName.Sub(indexOfDollarSymbol + 1, 40); //fragment "$..." 
                            if (tmp.Length <= 0 || (tmp.Length == 1 && tmp.Equals("'")))
                            {
                                sheetName = sheetName.Sub(0, indexOfDollarSymbol);
                                if (sheetName.StartsWith("'"))
                                {
                                    sheetName = sheetName.Substring(1);
                                }

                                var columns = ActiveConnection.GetSchema("Columns", new[] { null, null, tableName, null});

                                List<string> allcolumnNames = new List<string>();
                                for (int i = 0; i < columns.Rows.Count; i++)
                                {
                                    // Both sides are lowercased, which is what makes "Nazwa" match
                                    // a column headed "NazWa".
                                    allcolumnNames.Add(columns.Rows[i].GetStringOrDefault("COLUMN_NAME").ToLower());
                                }
                                List<string> missing = new List<string>();
                                bool @break = true;
                                // Missing names keep the caller's spelling. Example: the request
                                // ["Nazwa","NIP"] against a sheet with only "nazwa" records
                                // ["NIP"].
                                foreach (var columnName in columnNames.Where(columnName => !allcolumnNames.Contains(columnName.ToLower())))
                                {
                                    missing.Add(columnName);
                                    @break = false;
                                }
                                // A sheet is a result only when no requested column is missing.
                                // Otherwise it goes into MissingColumns under its sheet name.
                                if (@break)
                                {
                                    result.AddIfNotContains(sheetName);
                                }
                                else
                                {
                                    MissingColumns.Add(sheetName, missing);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                CloseConnection();
            }

            return result;
        }

        private void ClearMissingColumns()
        {
            if (MissingColumns == null)
            {
                // Lazily created on first use and then reused, so readers holding the dictionary
                // see it emptied on the next search.
                MissingColumns = new Dictionary<string, List<string>>();
            }
            else
            {
                MissingColumns.Clear();
            }
        }

        /// <summary>
        /// Wersja metody SheetsWithGivenColumnName korzystająca ze schematu kolumn całego pliku (dla wersji 64-bit).
        /// </summary>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String)")]
        [Localizable(false)]
        public List<string> SheetsWithGivenColumnName2(string[] columnNames)
        {
            List<string> result = new List<string>();
            try
            {
                if (ActiveConnection == null)
                    TryOpenConection();
                if (ActiveConnection != null)
                {
                    // Makes one unrestricted "Columns" schema query for the whole file instead of
                    // one query per sheet.
                    foreach (DataRow schemaRow in ActiveConnection.GetSchema("Columns").Rows)
                    {
                        string tableName = schemaRow.GetStringOrDefault("TABLE_NAME");
                        string columnName = schemaRow.GetStringOrDefault("COLUMN_NAME").ToLower();
                        // Exact match against the lowercased schema name, so the entries in
                        // columnNames must already be lowercase.
                        if (columnNames.Contains(columnName))
                        {
                            int j = tableName.IndexOf("$");
                            if (j != -1)
                            {
                                // Keeps the text before the first $, so a row whose table name
                                // continues after the $ is counted under that sheet's name.
                                tableName = tableName.Sub(0, j);
                                if (tableName.StartsWith("'"))
                                {
                                    tableName = tableName.Substring(1);
                                }
                                result.AddIfNotContains(tableName);
                            }
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                // Provider errors are logged and not rethrown. The caller gets whatever sheets
                // were collected before the failure.
                log4net.LogManager.GetLogger(typeof(XlsDataProvider)).ErrorFormat("SheetsWithGivenColumnName: " + ex);
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }
	}
}
