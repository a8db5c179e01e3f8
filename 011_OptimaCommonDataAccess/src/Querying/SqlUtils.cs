using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using ADODB;
using CDNBase;
using CDNBase.Enums;
using CDNHeal;
using log4net;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying.Tools;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;

namespace Optima.Common.DataAccess.Querying
{
	/// <summary>
	/// Localizable(false) tells localization tooling that the strings here, mostly SQL text, are
	/// not meant for translation. Each instance serves one IDataContext and IOptimaAccess pair and
	/// also acts as the IRejestratorOperacji that writes operation-register entries.
	/// </summary>
	[System.ComponentModel.Localizable(false)]
	public class SqlUtils : IOptimaAccessQueryingHelper, IRejestratorOperacji
	{
		/// <summary>
		/// Creates the company and configuration connections and the data adapters that fill
		/// DataTable and DataSet results.
		/// </summary>
		private readonly IDataContext m_context;
		/// <summary>
		/// Supplies LoginInfo (operator data and ADODB connections) and ConfigDatabase.
		/// SetContextInfo and getSqlRecordset read both, and SetContextInfo does nothing when this
		/// is null.
		/// </summary>
		private readonly IOptimaAccess m_optimaAccess;
		private readonly int COMMAND_TIMEOUT;
		/// <summary>
		/// One static logger shared by all instances; each execution is bracketed by
		/// Log4NetExtensions.SqlStart and SqlFinish.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(SqlUtils));

		internal SqlUtils(IDataContext context, IOptimaAccess optimaAccess)
		{
			m_context = context;
			// The statement after this one registers the instance as the access object's
			// QueryingHelper, so code that holds only IOptimaAccess reaches these methods through
			// it.
			m_optimaAccess = optimaAccess;
			//Ustawienie interfejsu ograniczonego
			m_optimaAccess.QueryingHelper = this;
		}
		
		/// <summary>
		/// Returns DefaultMinValue only when there are no rows. A value that cannot be parsed gives
		/// DateTime.MinValue, because TryParse leaves its default.
		/// </summary>
		/// <summary>The query runs against the company database.</summary>
		public DateTime GetSqlDateTime(string query)
		{
			return GetSqlDateTime(query, false);
		}

		public DateTime GetSqlDateTime(string query, Boolean configDB)
		{
			// A null here means the query returned no rows. A SQL NULL arrives as DBNull instead
			// and gets past this check.
			object res = getSqlScalar(query, configDB, 0);
			if (res == null)
			{
				return DateTimeExtensions.DefaultMinValue;
			}
			DateTime date;
			// DBNull.ToString() is an empty string, so a NULL column fails TryParse and gives
			// DateTime.MinValue rather than DefaultMinValue. The value round-trips through text in
			// the current culture, and the result of TryParse is not checked.
			DateTime.TryParse(res.ToString(), out date);
			return date;
		}

		public DateTime GetSqlDateTime(string query, bool configDB, params SqlParameter[] parameters)
		{
			// Goes through the public GetSqlScalar, which uses the default command timeout (0) and
			// binds the given parameters. The conversion after it is the same as in the overload
			// above.
			object res = GetSqlScalar(query, configDB, parameters);
			if (res == null)
			{
				return DateTimeExtensions.DefaultMinValue;
			}
			DateTime date;
			DateTime.TryParse(res.ToString(), out date);
			return date;
		}

		public decimal GetSqlDecimal(string query, Boolean configDB)
		{
			object res = getSqlScalar(query, configDB, 0);
			if (res == null)
			{
				return Decimal.Zero;
			}
			decimal decVal;
			// A NULL column gives an empty string from DBNull, so TryParse fails and decVal stays
			// 0, the same as no rows. Non-numeric text also gives 0 instead of an error.
			decimal.TryParse(res.ToString(), out decVal);
			return decVal;
		}

		public int GetSqlInt(string query, IDbConnection connection, params SqlParameter[] parameters)
		{
			// Runs on the caller's connection with the default timeout. This method neither opens
			// nor disposes the connection, so the caller owns its lifetime and state.
			object res = getSqlScalar(query, 0, connection, parameters);
			if (res == null)
			{
				return 0;
			}
			int intVal;
			// No rows and a NULL column both end as 0. A value outside Int32, such as 3000000000,
			// also fails TryParse and gives 0.
			Int32.TryParse(res.ToString(), out intVal);
			return intVal;
		}

		public string GetSqlString(string query, string paramName, int paramValue, bool configDb = false)
		{
			// Wraps the single value as an Int parameter and calls the params overload. For
			// example, ("@id", 5) becomes @id = 5. That overload passes COMMAND_TIMEOUT as its
			// timeout.
			return GetSqlString(query, configDb, new SqlParameter(paramName, SqlDbType.Int) { Value = paramValue });
		}

		public int GetSqlInt(string query, string paramName, int paramValue, bool configDb = false)
		{
			// Wraps the value the same way but goes through the params GetSqlInt, which passes
			// timeout 0 so the provider default applies.
			return GetSqlInt(query, configDb, new SqlParameter(paramName, SqlDbType.Int) { Value = paramValue });
		}

		/// <summary>The query runs against the company database.</summary>
		public int GetSqlInt(string query)
		{
			return GetSqlInt(query, false);
		}

		public int GetSqlInt(string query, bool configDb, params SqlParameter[] parameters)
		{
			// Timeout 0 tells setCmdTimeout to leave the provider default in place.
			return GetSqlInt(query, configDb, 0, parameters);
		}

		public int GetSqlInt(string query, bool configDb, int timeout, params SqlParameter[] parameters)
		{
			var val = getSqlScalar(query, configDb, timeout, parameters);
			// The raw scalar (null, DBNull or a value) goes to ObjectExtensions.ToInteger for
			// conversion; unlike the other typed readers, there is no TryParse step here.
			return ObjectExtensions.ToInteger(val);
		}

		public long GetSqlLong(string query, Boolean configDB)
		{
			object res = getSqlScalar(query, configDB, 0);
			if (res == null)
			{
				return 0;
			}
			long longVal;
			// A NULL column, or text that is not a whole number within Int64 range, gives 0
			// through the failed TryParse.
			long.TryParse(res.ToString(), out longVal);
			return longVal;
		}

		public string GetSqlString(string query, Boolean configDB)
		{
			object res = getSqlScalar(query, configDB, 0);
			if (res != null)
			{
				// A NULL column is DBNull, whose ToString() is an empty string, so callers get
				// String.Empty for both a NULL value and no rows.
				return res.ToString();
			}
			return String.Empty;
		}

		public object GetSql(string query, Boolean configDB, int timeout)
		{
			// Gives the same result as GetSqlScalar with the same arguments. setCmdTimeout reads
			// the timeout as: -1 means no limit, 0 means the default, and a positive value is
			// seconds.
			return getSqlScalar(query, configDB, timeout);
		}

		public object GetSql(string query, Boolean configDB)
		{
			return getSqlScalar(query, configDB, 0);
		}

		public object GetSqlScalar(string query, Boolean configDB, int timeout)
		{
			return getSqlScalar(query, configDB, timeout);
		}

		/// <summary>The query runs against the company database.</summary>
		public object GetSqlScalar(string query)
		{
			return GetSqlScalar(query, false);
		}

		public object GetSqlScalar(string query, Boolean configDB)
		{
			return getSqlScalar(query, configDB, 0);
		}

		public object GetSqlScalar(string query, Boolean configDB, params SqlParameter[] parameters)
		{
			// Passes timeout 0, so the provider default applies while the parameters are bound.
			return getSqlScalar(query, configDB, 0, parameters);
		}

		/// <summary>
		/// Query Database Querying - Pobiera strumien bajtow dla pola binarnego - "source BLOB".
		/// Moga to byc dane wymagające zapisania na dysku ponieważ rozmiar moze duzy - np >50MB (nie mozna caly strumien odczytać do pamięci
		/// bo to duze dane - strumien nie mozna rowniez pobrać przez przypisanie wartosci pola binarnego do zmiennej, bo ADO.NET zwraca strumień po przypisaniu tylko 8KB danych.Dalsze dane dostepne dopiero po zmianie kontekstu na inna komorke binarną)
		/// </summary>
		/// <param name="fieldNoInSql">Pole typu "Image" do zrzucenia na dysk</param>
		/// <param name="query">Query type : "select  Bin_Bin, Bin_BinID from cdn.Binaria where Bin_BinID = 2"</param>
		/// <param name="configDB">Czy zapytanie dotyczy bazy konfiguracyjnej</param>
		/// <param name="_internalBufferSize">1024 bajtow</param>
		/// <returns>TempFileStream</returns>
		public TempFileStream GetSqlVarBinaryAsStream(int fieldNoInSql, string query, Boolean configDB, int _internalBufferSize = 1024)
		{
			TempFileStream pdfOutputStream = null;
			// Opens its own connection. The cast requires the context's connection to be an
			// OpMsSqlConnection; any other type throws InvalidCastException.
			using (OpMsSqlConnection connection = (OpMsSqlConnection)createConnection(configDB))
			{
				// The binary value is first copied to a uniquely named temporary file. That file
				// is then reopened for reading and returned, so a large value never sits in memory
				// all at once.
				string fileName = TempFileStream.GenerateUniqueFileName();
				FileStream outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);
				BinaryWriter bw = new BinaryWriter(outFile);
				SqlCommand cmd = new SqlCommand(query, connection);
				cmd.CommandTimeout = COMMAND_TIMEOUT;
				SetContextInfo(connection);
				// SequentialAccess lets GetBytes stream the column in pieces instead of buffering
				// the whole row; columns must then be read in ascending order.
				SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
				long retval = 0;
				long startIndex = 0;
				byte[] outbyte = new byte[_internalBufferSize];
				while (reader.Read())
				{
					// Example with the default 1024-byte buffer and a 2500-byte value: the reads
					// return 1024 and 1024, each written whole inside the loop, then 452, which
					// the partial write after the loop copies.
					retval = reader.GetBytes(fieldNoInSql, startIndex, outbyte, 0, _internalBufferSize);
					// The loop continues while a full buffer comes back; a short read marks the
					// last piece. For a value of exactly 2048 bytes, the third read returns 0 and
					// nothing more is written.
					while (retval == _internalBufferSize)
					{
						bw.Write(outbyte);
						bw.Flush();
						startIndex += retval;
						retval = reader.GetBytes(fieldNoInSql, startIndex, outbyte, 0, _internalBufferSize);
					}
					if (retval != 0)
					{
						// On the last read only the first retval bytes of the buffer are valid;
						// the rest still holds data from the previous chunk.
						bw.Write(outbyte, 0, (int)retval);
						bw.Flush();
					}
				}
				// The writer and the file are closed before the TempFileStream reopens the same
				// path for reading.
				bw.Close();
				outFile.Close();
				reader.Close();
				connection.Close();
				pdfOutputStream = new TempFileStream(fileName, FileMode.Open, FileAccess.Read);
			}
			return pdfOutputStream;
		}

		public DateTime GetSqlToday()
		{
			// Uses the configuration database server's clock, not the local machine's. .Date drops
			// the time part, so 14:35 becomes midnight of the same day.
			return Convert.ToDateTime(getSqlScalar("SELECT GETDATE()", true, 0)).Date;
		}

		public DateTime GetSqlNow()
		{
			// Full server timestamp, including the time of day.
			return Convert.ToDateTime(getSqlScalar("SELECT GETDATE()", true, 0));
		}

		public DateTime GetSqlYesterday()
		{
			// GETDATE() - 1 subtracts one day on the server, and .Date then truncates to midnight
			// of the previous day.
			return Convert.ToDateTime(getSqlScalar("SELECT GETDATE() - 1", true, 0)).Date;
		}

		/// <summary>The query runs against the company database.</summary>
		public DataTable GetSqlDataTable(string query)
		{
			return GetSqlDataTable(query, false);
		}

		public DataTable GetSqlDataTable(string query, Boolean configDB)
		{
			// Timeout 0 keeps the provider default.
			return getSqlDataTable(query, configDB, 0);
		}

		public DataTable GetSqlDataTable(string query, Boolean configDB, params SqlParameter[] parameters)
		{
			return getSqlDataTable(query, configDB, 0, parameters);
		}

		public DataTable GetSqlDataTable(string query, Boolean configDB, int timeout)
		{
			return getSqlDataTable(query, configDB, timeout);
		}

		public DataTable GetSqlDataTable(string query, bool configDB, int timeout, params SqlParameter[] parameters)
		{
			return getSqlDataTable(query, configDB, timeout, parameters);
		}

		public DataSet GetSqlDataSet(string query, Boolean configDB)
		{
			return getSqlDataSet(query, configDB, 0);
		}

		public DataSet GetSqlDataSet(string query, Boolean configDB, params SqlParameter[] parameters)
		{
			return getSqlDataSet(query, configDB, 0, parameters);
		}

		public DataSet GetSqlDataSet(string query, Boolean configDB, int timeout)
		{
			return getSqlDataSet(query, configDB, timeout);
		}

		public DataSet GetSqlDataSet(string query, Boolean configDB, int timeout, params SqlParameter[] parameters)
		{
			return getSqlDataSet(query, configDB, timeout, parameters);
		}

		/// <summary>The query runs against the company database.</summary>
		public Recordset GetSqlRecordset(string query)
		{
			// Returns an ADODB Recordset from getSqlRecordset, which runs on a borrowed ADODB
			// connection rather than an ADO.NET one.
			return getSqlRecordset(query, false, 0);
		}

		public Recordset GetSqlRecordset(string query, Boolean configDB)
		{
			return getSqlRecordset(query, configDB, 0);
		}

		public Recordset GetSqlRecordset(string query, Boolean configDB, int timeout)
		{
			return getSqlRecordset(query, configDB, timeout);
		}

		public void ExecuteSqlQuery(string query, Boolean configDB, int timeout)
		{
			// Passing null as the parameter list skips parameter binding entirely.
			executeSqlQueryWithParameters(query, null, configDB, timeout);
		}

		public void ExecuteSqlQuery(string query, Boolean configDB)
		{
			executeSqlQueryWithParameters(query, null, configDB, 0);
		}

		public void ExecuteSqlQuery(string query, bool configDb, params SqlParameter[] sqlParameters)
		{
			executeSqlQueryWithParameters(query, sqlParameters, configDb, 0);
		}

		public void ExecuteSqlQuery(string query, params SqlParameter[] sqlParameters)
		{
			executeSqlQueryWithParameters(query, sqlParameters, false, 0);
		}

		public void ExecuteSqlQuery(string query, IEnumerable<SqlParameter> parameters, bool configDB, int timeout)
		{
			executeSqlQueryWithParameters(query, parameters, configDB, timeout);
		}

		public void ExecuteSqlQuery(string query, IEnumerable<SqlParameter> parameters, bool configDB)
		{
			ExecuteSqlQuery(query, parameters, configDB, 0);
		}

		public void ExecuteSqlQuery(string query, bool configDB, int timeout, ref IDbConnection connection)
		{
			// Passes the caller's connection by reference. When it is null, a new open connection
			// is created and handed back for later calls, and disposing it is left to the caller.
			executeSqlQueryWithGivenConnection(query, null, configDB, timeout, ref connection);
		}

		public object[] GetSqlValues(string query, bool configDB, params SqlParameter[] parameters)
		{
			// Returns only the first row's values; see getSqlValues for the no-row case.
			return getSqlValues(query, configDB, 0, parameters);
		}

		public object[] GetSqlValues(string query, params SqlParameter[] parameters)
		{
			return GetSqlValues(query, false, parameters);
		}

		public List<object> GetSqlList(string query, bool configDb, int columnIndex, params SqlParameter[] parameters)
		{
			// Loads the full result into a DataTable before picking one column. An out-of-range
			// index throws from the DataRow indexer, and NULL cells appear as DBNull.Value.
			var result = GetSqlDataTable(query, configDb, parameters);
			var ret = new List<object>();
			ret.AddRange(result.Rows.Cast<DataRow>().Select(row => row[columnIndex]));
			return ret;
		}

		public List<object> GetSqlList(string query, bool configDb, string columnName, params SqlParameter[] parameters)
		{
			var result = GetSqlDataTable(query, configDb, parameters);
			var ret = new List<object>();
			// Same as the overload above but picks the column by name; an unknown name throws from
			// the DataRow indexer.
			ret.AddRange(result.Rows.Cast<DataRow>().Select(row => row[columnName]));
			return ret;
		}

		public List<object> GetSqlList(string query, bool configDb, params SqlParameter[] parameters)
		{
			// Picks the first column, index 0.
			return GetSqlList(query, configDb, 0, parameters);
		}

		public Boolean GetSqlAsXml(string query, Boolean configDB, string OutputFileName)
		{
			Boolean retval = false;
			try
			{
				// The query must produce XML, such as a SELECT ... FOR XML, because
				// ExecuteXmlReader reads the result as an XML stream.
				using (OpMsSqlConnection connection = (OpMsSqlConnection)createConnection(configDB))
				{
					SqlCommand cmd = new SqlCommand(query, connection);
					cmd.CommandTimeout = COMMAND_TIMEOUT;
					SetContextInfo(connection);
					using (XmlReader reader = cmd.ExecuteXmlReader())
					{
						// XmlWriter.Create creates or overwrites OutputFileName, and WriteNode
						// copies the XML result from the reader into it.
						using (XmlWriter writer = XmlWriter.Create(OutputFileName))
						{
							writer.WriteNode(reader, false);
							// retval becomes true only after the copy finishes; a failure before
							// this point goes to the catch.
							retval = true;
						}
						reader.Close();
					}
					if (connection.State == ConnectionState.Open)
					{
						connection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				ex.Throw();
			}
			return retval;
		}

		/// <summary>
		/// Owns its connection: createConnection opens it and the using block disposes it once the
		/// scalar is read, so no connection outlives the call.
		/// </summary>
		private object getSqlScalar(string query, bool configDB, int timeout, params SqlParameter[] parameters)
		{
			object retVal = null;
			using (IDbConnection connection = createConnection(configDB))
			{
				retVal = getSqlScalar(query, timeout, connection, parameters);
			}
			return retVal;
		}

		private object getSqlScalar(string query, int timeout, IDbConnection connection, params SqlParameter[] parameters)
		{
			object retVal = null;
			// Core scalar path, shared by the connection-owning overload above and by GetSqlInt
			// with a caller connection.
			IDbCommand cmd = connection.CreateCommand();
			// The original timeout is saved so the finally block can restore it after
			// setCmdTimeout changes it.
			int lastTimeout = cmd.CommandTimeout;
			Boolean lastTimeoutChanged = false;
			try
			{
				lastTimeoutChanged = setCmdTimeout(cmd, timeout);
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				if (connection.State == ConnectionState.Closed)
				{
					SetContextInfo(connection);
				}				                                                                      
				// Timing starts just before execution. If ExecuteScalar throws, SqlFinish is
				// skipped and control goes to the catch.
				var logData = Log4NetExtensions.SqlStart(log, "getSqlScalar");
				// ExecuteScalar gives the first column of the first row: null when there are no
				// rows and DBNull for a SQL NULL.
				retVal = cmd.ExecuteScalar();
				Log4NetExtensions.SqlFinish(log, logData);
			}
			catch (Exception ex)
			{
				ex.Throw();
			}
			finally
			{
				// Restores the saved timeout, even after a failure.
				if (lastTimeoutChanged)
				{
					cmd.CommandTimeout = lastTimeout;
				}
			}
			return retVal;
		}

		private DataTable getSqlDataTable(string query, bool configDB, int timeout, params SqlParameter[] parameters)
		{
			// An empty result still gives a table with its columns and zero rows, never null.
			DataTable retVal = new DataTable();
			
			using (IDbConnection connection = createConnection(configDB))
			{
			
								
				IDbCommand cmd = connection.CreateCommand();
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					cmd.CommandText = query;
					// Stamps the session with operator information before the query runs on this
					// same connection.
					SetContextInfo(connection);
					if (parameters != null)
					{
						addSqlParametersToCommand(cmd, parameters);
					}
					// The adapter comes from the data context, so it matches the connection type.
					// It runs the command as its SelectCommand on the connection that is already
					// open.
					OpDbDataAdapter dataAdapter = m_context.CreateDataAdapter();
					((IDbDataAdapter)dataAdapter).SelectCommand = cmd;
					var logData = Log4NetExtensions.SqlStart(log, "getSqlDataTable");
					dataAdapter.Fill(retVal);
					Log4NetExtensions.SqlFinish(log, logData);
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
			return retVal;
		}

		private DataSet getSqlDataSet(string query, bool configDB, int timeout, params SqlParameter[] parameters)
		{
			// Each result set of a multi-statement batch becomes its own table in the DataSet,
			// named Table, Table1 and so on.
			DataSet retVal = new DataSet();
			
			using (IDbConnection connection = createConnection(configDB))
			{
			
				
				IDbCommand cmd = connection.CreateCommand();
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					cmd.CommandText = query;
					SetContextInfo(connection);
					if (parameters != null)
					{
						addSqlParametersToCommand(cmd, parameters);
					}
					OpDbDataAdapter dataAdapter = m_context.CreateDataAdapter();
					((IDbDataAdapter)dataAdapter).SelectCommand = cmd;
					var logData = Log4NetExtensions.SqlStart(log, "getSqlDataSet");
					dataAdapter.Fill(retVal);
					Log4NetExtensions.SqlFinish(log, logData);
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}

			return retVal;
		}

		private Recordset getSqlRecordset(string query, Boolean configDB, int timeout)
		{
			Recordset retVal = null;
			Connection connection = null;
			try
			{
				// Configuration queries use cdnDefaultBase and company queries use cdnCompany; the
				// finally block makes the same choice when handing the connection back.
				connection = m_optimaAccess.LoginInfo.GetConnection(configDB ? (int)DatabaseType.cdnDefaultBase : (int)DatabaseType.cdnCompany);
				int cmdOption = 1;
				object executedRecords;
				var logData = Log4NetExtensions.SqlStart(log, "getSqlRecordset");
				// ADODB writes the number of affected records into executedRecords; the Recordset
				// is returned as it is.
				retVal = connection.Execute(query, out executedRecords, cmdOption);
				Log4NetExtensions.SqlFinish(log, logData);
			}
			catch (Exception ex)
			{
				ex.Throw();
			}
			finally
			{
				// The connection goes back to LoginInfo whether the query succeeded or failed, as
				// long as one was obtained.
				if (connection != null)
				{
					m_optimaAccess.LoginInfo.PushBackConnection(connection,
																configDB ? (int)DatabaseType.cdnDefaultBase
																		 : (int)DatabaseType.cdnCompany);
				}
			}
			return retVal;
		}

		private object[] getSqlValues(string query, bool configDB, int timeout, params SqlParameter[] parameters)
		{
			object[] retVal = null;
			using (IDbConnection connection = createConnection(configDB))
			{
				IDbCommand cmd = connection.CreateCommand();
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					cmd.CommandText = query;
					if (parameters != null)
					{
						addSqlParametersToCommand(cmd, parameters);
					}
					SetContextInfo(connection);

					var logData = Log4NetExtensions.SqlStart(log, "getSqlValues");
					IDataReader reader = cmd.ExecuteReader();
					Log4NetExtensions.SqlFinish(log, logData);
					// The array length equals the column count even when no row comes back; in
					// that case every element stays null.
					retVal = new object[reader.FieldCount];
					// The loop body runs at most once. GetValues copies the first row's values
					// into retVal and break stops reading, so later rows are ignored.
					while (reader.Read())
					{
						reader.GetValues(retVal);
						break;
					}
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
			return retVal;
		}

		private void executeSqlQueryWithParameters(string query, IEnumerable<SqlParameter> parameters, Boolean configDB, int timeout)
		{
			// Runs a statement that returns no rows on a fresh connection; the parameter
			// collection may be null.
			using (IDbConnection connection = createConnection(configDB))
			{
				IDbCommand cmd = connection.CreateCommand();
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					cmd.CommandText = query;
					if (parameters != null)
					{
						addSqlParametersToCommand(cmd, parameters);
					}
					// Context info is set after the parameters are attached but before execution,
					// on the same connection, so the statement runs in a session that carries the
					// operator's settings.
					SetContextInfo(connection);

					var logData = Log4NetExtensions.SqlStart(log, "executeSqlQueryWithParameters");

					cmd.ExecuteNonQuery();
					Log4NetExtensions.SqlFinish(log, logData);
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
		}

		private void addSqlParametersToCommand(IDbCommand command, IEnumerable<SqlParameter> sqlParameters)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}
			if (sqlParameters == null)
			{
				// A null collection changes nothing, and null items inside it are skipped.
				return;
			}
			foreach (SqlParameter item in sqlParameters)
			{
				if (item != null)
				{
					// Input and InputOutput parameters with a null Value get DBNull.Value, because
					// ADO.NET treats a null Value as a parameter that was not supplied. This
					// changes the caller's SqlParameter objects.
					if (item.Direction == ParameterDirection.InputOutput || item.Direction == ParameterDirection.Input)
					{
						if (item.Value == null)
						{
							item.Value = DBNull.Value;
						}
					}
					// The SqlParameter instance itself is added, so that instance cannot join
					// another command's collection while this one still holds it.
					command.Parameters.Add(item);
				}
			}
		}

		private void executeSqlQueryWithGivenConnection(string query, IEnumerable<SqlParameter> parameters, bool configDB, int timeout, ref IDbConnection _connection)
		{
			// When the caller passes null, a new open connection is created; otherwise the given
			// connection is used as it is.
			IDbConnection connection = _connection;
			if (connection == null)
			{
				connection = createConnection(configDB);
			}
			IDbCommand cmd = connection.CreateCommand();
			int lastTimeout = cmd.CommandTimeout;
			Boolean lastTimeoutChanged = false;
			try
			{
				lastTimeoutChanged = setCmdTimeout(cmd, timeout);
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				// Context info is set only on a connection created in this call; a connection
				// passed in is not stamped again.
				if (_connection == null)
				{
					SetContextInfo(connection);
				}
				var logData = Log4NetExtensions.SqlStart(log, "executeSqlQueryWithGivenConnection");
				cmd.ExecuteNonQuery();
				Log4NetExtensions.SqlFinish(log, logData);
			}
			catch (Exception ex)
			{
				// The local reference is cleared before ex.Throw runs, so if control continues
				// past the catch, the caller receives null through _connection.
				connection = null;
				ex.Throw();
			}
			finally
			{
				if (lastTimeoutChanged)
				{
					cmd.CommandTimeout = lastTimeout;
				}
			}
			// Hands the connection, possibly a new one, back so the next call can reuse it.
			_connection = connection;
		}




		private IDbConnection createConnection(bool configDB)
		{
			IDbConnection connection;
			// Takes the configuration or company connection from the data context and opens it if
			// needed, so every caller here gets an open connection.
			if (configDB)
			{
				connection = m_context.CreateConfigConnection();
			}
			else
			{
				connection = m_context.CreateCompanyConnection();
			}

			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
			}
			return connection;
		}

		private Boolean setCmdTimeout(IDbCommand command, int timeout)
		{
			Boolean retVal = false;
			
			// -1 sets CommandTimeout to 0, meaning no limit; 0 keeps the command's default; any
			// other value is seconds, so 120 waits up to two minutes. Every branch returns true,
			// so callers always restore the saved timeout in finally.
			switch (timeout)
			{
				case -1:
					command.CommandTimeout = 0; //No timeout
					retVal = true;
					break;
				case 0:
					retVal = true; //Standard command timeout 
					break;
				default:
					command.CommandTimeout = timeout; //Timeout in seconds 
					retVal = true;
					break;
			}

			return retVal;
		}

		#region IOptimaAccessQueryingHelper Members

		string IOptimaAccessQueryingHelper.SystemCurrencySymbol
		{
			get
			{
				// Reads the currency symbol stored under WNa_WNaID 1 in the configuration
				// database. No row gives null, while a NULL symbol makes the string cast fail on
				// DBNull.
				return (string)getSqlScalar("select WNa_Symbol from cdn.WalNazwy where WNa_WNaID = 1", true, COMMAND_TIMEOUT);
			}
		}

		#endregion

		#region IOptimaAccessQueryingHelper implementation
		
		public ServerInfo GetSqlServerInfo()
		{
			try
			{
				// For PostgreSQL only the Version() text is filled in; the other three fields are
				// empty strings.
				if (m_optimaAccess.DatabaseType == DbServerType.PostgreSql)
				{
					var serverVersion = GetSqlString("SELECT Version()", true);
					return new ServerInfo(DbServerType.PostgreSql, serverVersion, String.Empty, String.Empty, String.Empty);
				}
				
					// "@@VERSION" = "Microsoft SQL Server 2005 - 9.00.1399.06 (Intel X86) Oct 14 2005 00:33:37 Copyright (c) 1988-2005 Microsoft Corporation Standard Edition on Windows NT 5.2 (Build 3790: Service Pack 2)"
					// "SERVERPROPERTY('productlevel')" = "SP2" 
					// "SERVERPROPERTY('productversion')" = "9.00.3152.00"
					// "SERVERPROPERTY ('edition')" = "Standard Edition"
					var result = GetSqlDataTable("SELECT @@VERSION as VersionName, SERVERPROPERTY('productlevel') as ProductLevel, SERVERPROPERTY('productversion') as ProductVersion, SERVERPROPERTY ('edition') as Edition", true);
					if (result.Rows.Count > 0)
					{
						// Values come from the first row through Convert.ToString, so NULL server
						// properties become empty strings.
						DataRow row = result.Rows[0];
						return new ServerInfo(DbServerType.mssql2005, Convert.ToString(row["VersionName"]), Convert.ToString(row["ProductLevel"]), Convert.ToString(row["ProductVersion"]), Convert.ToString(row["Edition"]));
					}
			
			}
			catch (System.Data.Common.DbException)
			{
			}
			// No rows and a DbException caught above both end in null; other exception types
			// propagate.
			return null;
		}
		
		public void ExecuteSqlProcedure(string procedureName, params SqlParameter[] sqlParameters)
		{
			// Runs against the company database with timeout 0; the output value returned by the
			// worker overload is dropped.
			ExecuteSqlProcedure(procedureName, false, sqlParameters);
		}

		public void ExecuteSqlProcedure(string procedureName, bool configDb, params SqlParameter[] sqlParameters)
		{
			ExecuteSqlProcedure(procedureName, configDb, 0, sqlParameters);
		}

		public object ExecuteSqlProcedure(string procedureName, bool configDB, int timeout, params SqlParameter[] sqlParameters)
		{
			// This empty string is returned when no parameter is Output or InputOutput.
			object result = string.Empty;
			using (IDbConnection connection = createConnection(configDB))
			{
				IDbCommand cmd = connection.CreateCommand();
				// With StoredProcedure, procedureName is only the procedure's name; the arguments
				// come from sqlParameters.
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = procedureName;
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					SetContextInfo(connection);
					// Called without a null check, because addSqlParametersToCommand returns early
					// on a null collection.
					addSqlParametersToCommand(cmd, sqlParameters);
					var logData = Log4NetExtensions.SqlStart(log, "executeSqlProcedure");
					cmd.ExecuteNonQuery();
					Log4NetExtensions.SqlFinish(log, logData);
					if (sqlParameters != null)
					{
						foreach (SqlParameter sqlParameter in sqlParameters)
						{
							// Only the first Output or InputOutput parameter in array order
							// supplies the result. With @a Input, @b Output = 5 and @c Output = 7,
							// the method returns 5. ReturnValue parameters are not considered. All
							// output values can still be read from the caller's SqlParameter
							// objects.
							if (sqlParameter != null && (sqlParameter.Direction == ParameterDirection.Output || sqlParameter.Direction == ParameterDirection.InputOutput))
							{
								// A DBNull output becomes an empty string.
								result = sqlParameter.Value == DBNull.Value ? string.Empty : sqlParameter.Value;
								break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
			return result;
		}
		
		public int ExecuteForLock(string commandSql, bool configDB, int timeout)
		{
			int result = 0;
			using (IDbConnection connection = createConnection(configDB))
			{
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = commandSql;
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);
					SetContextInfo(connection);
					var logData = Log4NetExtensions.SqlStart(log, "ExecuteForLock");
					// ExecuteNonQuery returns the number of rows affected, or -1 for statements
					// such as SELECT that report none; that count is what the method returns.
					result = cmd.ExecuteNonQuery();
					Log4NetExtensions.SqlFinish(log, logData);
				}
				catch (Exception ex)
				{
					ex.Throw();
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
			return result;
		}

		public string GetSqlString(string query, params SqlParameter[] sqlParameters)
		{
			// Targets the company database with timeout 0, the provider default.
			return GetSqlString(query, false, 0, sqlParameters);
		}

		public string GetSqlString(string query, bool configDB, params SqlParameter[] sqlParameters)
		{
			// Passes COMMAND_TIMEOUT as the timeout, whereas the overload above passes 0.
			return GetSqlString(query, configDB, COMMAND_TIMEOUT, sqlParameters);
		}

		public string GetSqlString(string query, bool configDB, int timeout, params SqlParameter[] sqlParameters)
		{
			using (IDbConnection connection = createConnection(configDB))
			{
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = query;
				int lastTimeout = cmd.CommandTimeout;
				Boolean lastTimeoutChanged = false;
				try
				{
					lastTimeoutChanged = setCmdTimeout(cmd, timeout);

					addSqlParametersToCommand(cmd, sqlParameters);
					SetContextInfo(connection);

					var logData = Log4NetExtensions.SqlStart(log, "GetSqlString");
					object retValue = cmd.ExecuteScalar();
					Log4NetExtensions.SqlFinish(log, logData);
					// No rows (null) and a NULL column (DBNull) both give an empty string.
					return retValue.IsNullOrDBNull() ? string.Empty : retValue.ToString();
				}
				catch (Exception ex)
				{
					ex.Throw();
					return string.Empty;
				}
				finally
				{
					if (lastTimeoutChanged)
					{
						cmd.CommandTimeout = lastTimeout;
					}
				}
			}
		}

		public TResult GetItem<TResult>(Func<IDataReader, TResult> fromDataReaderToObj, string query, params SqlParameter[] parameters)
		{
			return GetItem<TResult>(fromDataReaderToObj, query, false, parameters);
		}

		public TResult GetItem<TResult>(Func<IDataReader, TResult> fromDataReaderToObj, string query, bool configDB, params SqlParameter[] parameters)
		{
			TResult retVal = default(TResult);
			using (IDbConnection connection = createConnection(configDB))
			{
				// Context info is set before the command is built. No timeout is applied, so the
				// provider default holds.
				SetContextInfo(connection);
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				var logData = Log4NetExtensions.SqlStart(log, "GetItem");
				using (IDataReader reader = cmd.ExecuteReader())
				{
					Log4NetExtensions.SqlFinish(log, logData);
					// Only the first row is mapped. With no rows the result is default(TResult),
					// such as null for a class or 0 for int.
					if (reader.Read())
					{
						retVal = fromDataReaderToObj(reader);
					}
					return retVal;
				}
			}
		}

		public List<TResult> GetList<TResult>(Func<IDataReader, TResult> fromDataReaderToObj, string query)
		{
			return GetList(false, fromDataReaderToObj, query);
		}

		public List<TResult> GetList<TResult>(Func<IDataReader, TResult> fromDataReaderToObj, string query, params SqlParameter[] parameters)
		{
			return GetList(false, fromDataReaderToObj, query, parameters);
		}

		public List<TResult> GetList<TResult>(bool configDB, Func<IDataReader, TResult> fromDataReaderToObj, string query, params SqlParameter[] parameters)
		{
			using (IDbConnection connection = createConnection(configDB))
			{
				SetContextInfo(connection);
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				var logData = Log4NetExtensions.SqlStart(log, "GetList");
				using (IDataReader reader = cmd.ExecuteReader())
				{
					Log4NetExtensions.SqlFinish(log, logData);
					
					var select = reader.Select(fromDataReaderToObj);

					// ToList runs inside the using block, so every row is read while the reader is
					// still open.
					return select.ToList();
				}
			}
		}

		public List<string> GetList(string query)
		{
			return GetList(false, query);
		}

		public List<string> GetList(string query, params SqlParameter[] parameters)
		{
			return GetList(false, query, parameters);
		}

		public List<string> GetList(bool configDB, string query, params SqlParameter[] parameters)
		{
			using (IDbConnection connection = createConnection(configDB))
			{
				SetContextInfo(connection);
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				var logData = Log4NetExtensions.SqlStart(log, "GetList");
				using (IDataReader reader = cmd.ExecuteReader())
				{
					Log4NetExtensions.SqlFinish(log, logData);
					
					// Each row contributes its first column, read through GetSafeString.
					var select = reader.Select(record => record.GetSafeString(0));

					return select.ToList();
				}
			}
		}

		public List<int> GetListOfInt(string query)
		{
			return GetListOfInt(false, query);
		}

		public List<int> GetListOfInt(string query, params SqlParameter[] parameters)
		{
			return GetListOfInt(false, query, parameters);
		}

		public List<int> GetListOfInt(bool configDB, string query, params SqlParameter[] parameters)
		{
			using (IDbConnection connection = createConnection(configDB))
			{
				SetContextInfo(connection);
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = query;
				if (parameters != null)
				{
					addSqlParametersToCommand(cmd, parameters);
				}
				var logData = Log4NetExtensions.SqlStart(log, "GetListOfInt");
				using (IDataReader reader = cmd.ExecuteReader())
				{
					Log4NetExtensions.SqlFinish(log, logData);
					// Each row contributes its first column, read through GetSafeInt32.
					var select = reader.Select(record => record.GetSafeInt32(0));

					return select.ToList();
				}
			}
		}
		
		public void RejestrOperacjiDodaj(bool configDB, OptimaOperationType operacjaTyp, string opis, int obiektTyp = 0, int obiektID = 0, string obiektNazwa = "", bool zawszeZapisuj = false)
		{
			// Forwards with object subtype 0.
			RejestrOperacjiDodajZSubTypem(configDB, operacjaTyp, opis, obiektTyp, 0, obiektID, obiektNazwa, zawszeZapisuj);
		}

		public void RejestrOperacjiDodajZSubTypem(bool configDB, OptimaOperationType operacjaTyp, string opis, int obiektTyp = 0, int obiektSubTyp = 0, int obiektID = 0, string obiektNazwa = "", bool zawszeZapisuj = false)
		{
			using (IDbConnection connection = createConnection(configDB))
			{
				// zawszeZapisuj is passed on, so SetContextInfo can force the level to 1 for this
				// entry whatever the operator's setting.
				SetContextInfo(connection, zawszeZapisuj);
				IDbCommand cmd = connection.CreateCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				// Writes one operation-register entry through this stored procedure. The six
				// parameters are bound by name, and the operation type is sent as its int value.
				cmd.CommandText = "CDN.RejestrOperacjiDodaj";
				cmd.Parameters.Add(new SqlParameter("@ObiektTyp", obiektTyp));
				cmd.Parameters.Add(new SqlParameter("@ObiektSubTyp", obiektSubTyp));
				cmd.Parameters.Add(new SqlParameter("@ObiektID", obiektID));
				cmd.Parameters.Add(new SqlParameter("@ObiektNazwa", obiektNazwa));
				cmd.Parameters.Add(new SqlParameter("@OperacjaTyp", (int)operacjaTyp));
				cmd.Parameters.Add(new SqlParameter("@Opis", opis));
				var logData = Log4NetExtensions.SqlStart(log, "RejestrOperacjiDodajZSubTypem");
				cmd.ExecuteNonQuery();
				Log4NetExtensions.SqlFinish(log, logData);
			}
		}

		public void SetContextInfo(IDbConnection connection, bool zawszeZapisuj = false)
		{
			// Without an operator there is nothing to record, so the connection is left unchanged.
			if (m_optimaAccess == null || m_optimaAccess.LoginInfo == null || m_optimaAccess.LoginInfo.OperatorParam == null)
			{
				return;
			}
			IDbCommand command = connection.CreateCommand();
			string operatorName = m_optimaAccess.LoginInfo.OperatorParam.Nazwisko;
			// The surname is used when it is not empty; otherwise the operator's acronym is used.
			// An empty surname with acronym ADMIN sends ADMIN.
			if (@operatorName.Length == 0)
			{
				operatorName = m_optimaAccess.LoginInfo.OperatorParam.Akronim;
			}
			int level = 1;
			// Level 1 when zawszeZapisuj is true; otherwise the level comes from
			// LoginInfo.RejestrujOperacjeOperatora.
			if (!zawszeZapisuj)
			{
				level = m_optimaAccess.LoginInfo.RejestrujOperacjeOperatora;
			}
			// ContextInfoSetter turns the level and name into SQL text. The command is built for
			// every database type but runs only when the configuration database is MS SQL.
			command.CommandText = ContextInfoSetter.GetQueryText(level, operatorName);
			if (m_optimaAccess.ConfigDatabase.SQLType() == DatabaseKind.MsSql)
			{
				var logData = Log4NetExtensions.SqlStart(log, "SetContextInfo");
				// Runs on the connection passed in, which must already be open; the command's
				// timeout is not changed, so the provider default applies.
				command.ExecuteNonQuery();
				Log4NetExtensions.SqlFinish(log, logData);
			}
		}

		#endregion
	}
}
