// Stands in for Microsoft ActiveX Data Objects (ADODB): shared plumbing over System.Data (errors as ADO raises them,
// ADO connection strings, commands with ADO's positional '?' parameters, ADO type codes).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace ADODB
{
    /// <summary>An ADO error: a COMException carrying ADO's HRESULT, as callers of ADO catch it.</summary>
    internal sealed class AdoException : COMException
    {
        public AdoException(string message, int hresult, Exception inner) : base(message, inner)
        {
            HResult = hresult;
        }
    }

    internal static class Ado
    {
        internal const int ErrNoCurrentRecord = 3021, ErrArgument = 3001, ErrItemNotFound = 3265, ErrNotUpdatable = 3251,
            ErrNotAllowed = 3219, ErrClosed = 3704, ErrOpen = 3705, ErrNoConnection = 3709, ErrRowNotFound = 3640;

        private static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
        {
            { ErrNoCurrentRecord, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record." },
            { ErrArgument, "Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another." },
            { ErrItemNotFound, "Item cannot be found in the collection corresponding to the requested name or ordinal." },
            { ErrNotUpdatable, "Current Recordset does not support updating. This may be a limitation of the provider, or of the selected locktype." },
            { ErrNotAllowed, "Operation is not allowed in this context." },
            { ErrClosed, "Operation is not allowed when the object is closed." },
            { ErrOpen, "Operation is not allowed when the object is open." },
            { ErrNoConnection, "The connection cannot be used to perform this operation. It is either closed or invalid in this context." },
            { ErrRowNotFound, "Row cannot be located for updating. Some values may have been changed since it was last read." }
        };

        /// <summary>ADO's own errors come as HRESULT 0x800A0000 + the ADO error number.</summary>
        internal static AdoException Error(int number)
        {
            return new AdoException(Messages[number], unchecked((int)0x800A0000) + number, null);
        }

        /// <summary>Runs a provider call; a database error surfaces as ADO's provider error (DB_E_ERRORSINCOMMAND).</summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (DbException e)
            {
                // Every database error surfaces here with this one HRESULT and the provider's
                // message. ADO instead reports the provider's own HRESULT, which differs from
                // error to error, so callers that branch on the error number see a single value
                // for all of them.
                throw new AdoException(e.Message, unchecked((int)0x80040E14), e);
            }
        }

        internal static bool Given(object value)
        {
            return value != null && !(value is Missing) && !(value is DBNull);
        }

        /// <summary>
        /// Opens the System.Data connection an ADO connection string names: SQL Server OLE DB providers (or none) go to
        /// SqlClient, a DSN or ODBC driver to Odbc, any other provider to OleDb. Keywords SqlClient does not know are left out.
        /// </summary>
        internal static DbConnection CreateConnection(string connectionString, string user, string password, int timeout)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            string provider = source.TryGetValue("Provider", out object p) ? Convert.ToString(p) : string.Empty;
            source.Remove("Provider");
            if (source.ContainsKey("DSN") || source.ContainsKey("Driver") || provider.StartsWith("MSDASQL", StringComparison.OrdinalIgnoreCase))
            {
                var odbc = new OdbcConnectionStringBuilder();
                foreach (string key in source.Keys) odbc[key] = source[key];
                if (!string.IsNullOrEmpty(user)) odbc["UID"] = user;
                if (!string.IsNullOrEmpty(password)) odbc["PWD"] = password;
                return new OdbcConnection(odbc.ConnectionString);
            }
            string upper = provider.ToUpperInvariant();
            if (upper.StartsWith("NPGSQL") || upper.StartsWith("POSTGRESQL") || (provider.Length == 0 && source.ContainsKey("Host")))
                return PostgreSql(source, user, password);
            if (provider.Length > 0 && !upper.StartsWith("SQLOLEDB") && !upper.StartsWith("SQLNCLI") && !upper.StartsWith("MSOLEDBSQL"))
                return new OleDbConnection(connectionString);

            var sql = new SqlConnectionStringBuilder();
            foreach (string key in source.Keys)
            {
                object value = source[key];
                if (key.Equals("Integrated Security", StringComparison.OrdinalIgnoreCase) && "SSPI".Equals(Convert.ToString(value), StringComparison.OrdinalIgnoreCase))
                    value = true;
                try
                {
                    sql[key] = value;
                }
                catch (ArgumentException)
                {
                    // an OLE DB-only keyword (Auto Translate, Use Procedure for Prepare, ...)
                }
            }
            if (!source.ContainsKey("Connect Timeout") && !source.ContainsKey("Connection Timeout") && !source.ContainsKey("Timeout"))
                sql.ConnectTimeout = timeout;
            if (!string.IsNullOrEmpty(user)) sql.UserID = user;
            if (!string.IsNullOrEmpty(password)) sql.Password = password;
            return new SqlConnection(sql.ConnectionString);
        }

        /// <summary>
        /// A PostgreSQL connection (Provider=Npgsql, or Npgsql's own keywords such as Host) through the Npgsql package the
        /// program ships beside its data layer; it is looked up by name so that parts without PostgreSQL need no Npgsql.
        /// </summary>
        private static DbConnection PostgreSql(DbConnectionStringBuilder source, string user, string password)
        {
            System.Type type = System.Type.GetType("Npgsql.NpgsqlConnection, Npgsql", false);
            if (type == null)
                throw new AdoException("Provider cannot be found. It may not be properly installed (Npgsql).", unchecked((int)0x800A0E7A), null);
            if (!string.IsNullOrEmpty(user)) source["Username"] = user;
            if (!string.IsNullOrEmpty(password)) source["Password"] = password;
            var connection = (DbConnection)Activator.CreateInstance(type);
            connection.ConnectionString = source.ConnectionString;
            return connection;
        }

        /// <summary>
        /// Builds the provider command for an ADO command text. ADO text commands take parameters positionally at '?';
        /// providers with named parameters get them renamed there, stored procedures get them by name.
        /// </summary>
        internal static DbCommand CreateCommand(_Connection connection, string text, int commandType, IList<Parameter> parameters, int timeout)
        {
            DbConnection db = connection?.DbConnection;
            if (db == null || db.State != ConnectionState.Open)
                throw Error(ErrNoConnection);
            DbCommand command = db.CreateCommand();
            command.Transaction = connection.Transaction;
            command.CommandTimeout = timeout;
            bool positional = db is OdbcConnection || db is OleDbConnection;
            if (commandType == (int)CommandTypeEnum.adCmdTable || commandType == (int)CommandTypeEnum.adCmdTableDirect)
                text = "SELECT * FROM " + text;
            else if (commandType == (int)CommandTypeEnum.adCmdStoredProc)
                command.CommandType = CommandType.StoredProcedure;

            int marks = 0;
            if (parameters != null && parameters.Count > 0 && command.CommandType == CommandType.Text && !positional)
                text = NameMarks(text, out marks);
            command.CommandText = text;
            if (parameters == null)
                return command;
            for (int i = 0; i < parameters.Count; i++)
            {
                Parameter source = parameters[i];
                DbParameter target = command.CreateParameter();
                // Stored-procedure parameters are bound by their Name here, and an unnamed one
                // gets an empty name. ADO binds them by position unless the command's
                // NamedParameters is set.
                string name = i < marks ? "@__p" + i : source.Name ?? string.Empty;
                if (db is SqlConnection && name.Length > 0 && name[0] != '@')
                    name = "@" + name;
                target.ParameterName = name;
                target.Direction = source.Direction == ParameterDirectionEnum.adParamOutput ? ParameterDirection.Output
                    : source.Direction == ParameterDirectionEnum.adParamInputOutput ? ParameterDirection.InputOutput
                    : source.Direction == ParameterDirectionEnum.adParamReturnValue ? ParameterDirection.ReturnValue
                    : ParameterDirection.Input;
                // The unsigned types, adDBTime, adFileTime and the other types with no case in
                // ToDbType leave DbType unset. The provider then infers the type from the value,
                // whereas ADO passes the parameter's declared type on.
                DbType? dbType = ToDbType(source.Type);
                if (dbType.HasValue)
                    target.DbType = dbType.Value;
                if (source.Size > 0)
                    target.Size = source.Size;
                target.Value = Given(source.Value) ? source.Value : DBNull.Value;
                command.Parameters.Add(target);
            }
            return command;
        }

        /// <summary>Replaces each '?' outside literals, quoted names and comments by @__p0, @__p1, ...</summary>
        private static string NameMarks(string text, out int count)
        {
            var result = new StringBuilder(text.Length + 16);
            count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char close = c == '\'' ? '\'' : c == '"' ? '"' : c == '[' ? ']' : '\0';
                int end = -1;
                if (close != '\0')
                    end = text.IndexOf(close, i + 1);
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                    end = text.IndexOf('\n', i);
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                    end = text.IndexOf("*/", i + 2, StringComparison.Ordinal) + 1;
                else if (c == '?')
                {
                    result.Append("@__p").Append(count++);
                    continue;
                }
                else
                {
                    result.Append(c);
                    continue;
                }
                if (end <= 0)
                    end = text.Length - 1;
                result.Append(text, i, end - i + 1);
                i = end;
            }
            return result.ToString();
        }

        private static DbType? ToDbType(DataTypeEnum type)
        {
            switch (type)
            {
                case DataTypeEnum.adBigInt: return DbType.Int64;
                case DataTypeEnum.adInteger: return DbType.Int32;
                case DataTypeEnum.adSmallInt: return DbType.Int16;
                case DataTypeEnum.adTinyInt: return DbType.SByte;
                case DataTypeEnum.adUnsignedTinyInt: return DbType.Byte;
                case DataTypeEnum.adBoolean: return DbType.Boolean;
                case DataTypeEnum.adCurrency:
                case DataTypeEnum.adDecimal:
                case DataTypeEnum.adNumeric:
                case DataTypeEnum.adVarNumeric: return DbType.Decimal;
                case DataTypeEnum.adDouble: return DbType.Double;
                case DataTypeEnum.adSingle: return DbType.Single;
                case DataTypeEnum.adDate:
                case DataTypeEnum.adDBDate:
                case DataTypeEnum.adDBTimeStamp: return DbType.DateTime;
                case DataTypeEnum.adGUID: return DbType.Guid;
                case DataTypeEnum.adBSTR:
                case DataTypeEnum.adWChar:
                case DataTypeEnum.adVarWChar:
                case DataTypeEnum.adLongVarWChar: return DbType.String;
                case DataTypeEnum.adChar:
                case DataTypeEnum.adVarChar:
                case DataTypeEnum.adLongVarChar: return DbType.AnsiString;
                case DataTypeEnum.adBinary:
                case DataTypeEnum.adVarBinary:
                case DataTypeEnum.adLongVarBinary: return DbType.Binary;
                default: return null;
            }
        }

        /// <summary>The .NET type a field of an ADO type holds.</summary>
        internal static System.Type ToClrType(DataTypeEnum type)
        {
            switch (type)
            {
                case DataTypeEnum.adBigInt: return typeof(long);
                case DataTypeEnum.adInteger: return typeof(int);
                case DataTypeEnum.adSmallInt: return typeof(short);
                case DataTypeEnum.adTinyInt: return typeof(sbyte);
                case DataTypeEnum.adUnsignedTinyInt: return typeof(byte);
                case DataTypeEnum.adUnsignedSmallInt: return typeof(ushort);
                case DataTypeEnum.adUnsignedInt: return typeof(uint);
                case DataTypeEnum.adUnsignedBigInt: return typeof(ulong);
                case DataTypeEnum.adBoolean: return typeof(bool);
                case DataTypeEnum.adCurrency:
                case DataTypeEnum.adDecimal:
                case DataTypeEnum.adNumeric:
                case DataTypeEnum.adVarNumeric: return typeof(decimal);
                case DataTypeEnum.adDouble: return typeof(double);
                case DataTypeEnum.adSingle: return typeof(float);
                case DataTypeEnum.adDate:
                case DataTypeEnum.adDBDate:
                case DataTypeEnum.adDBTime:
                case DataTypeEnum.adDBTimeStamp:
                case DataTypeEnum.adFileTime: return typeof(DateTime);
                case DataTypeEnum.adGUID: return typeof(Guid);
                case DataTypeEnum.adBSTR:
                case DataTypeEnum.adChar:
                case DataTypeEnum.adWChar:
                case DataTypeEnum.adVarChar:
                case DataTypeEnum.adVarWChar:
                case DataTypeEnum.adLongVarChar:
                case DataTypeEnum.adLongVarWChar: return typeof(string);
                case DataTypeEnum.adBinary:
                case DataTypeEnum.adVarBinary:
                case DataTypeEnum.adLongVarBinary: return typeof(byte[]);
                default: return typeof(object);
            }
        }

        private static readonly Dictionary<string, DataTypeEnum> ByTypeName = new Dictionary<string, DataTypeEnum>(StringComparer.OrdinalIgnoreCase)
        {
            { "money", DataTypeEnum.adCurrency }, { "smallmoney", DataTypeEnum.adCurrency },
            { "decimal", DataTypeEnum.adNumeric }, { "numeric", DataTypeEnum.adNumeric },
            { "char", DataTypeEnum.adChar }, { "varchar", DataTypeEnum.adVarChar }, { "text", DataTypeEnum.adLongVarChar },
            { "nchar", DataTypeEnum.adWChar }, { "nvarchar", DataTypeEnum.adVarWChar }, { "ntext", DataTypeEnum.adLongVarWChar },
            { "date", DataTypeEnum.adDBDate }, { "time", DataTypeEnum.adDBTime },
            { "binary", DataTypeEnum.adBinary }, { "timestamp", DataTypeEnum.adBinary }, { "image", DataTypeEnum.adLongVarBinary }
        };

        /// <summary>The ADO type of a column the provider returns, by its database type name, else by its .NET type.</summary>
        internal static DataTypeEnum FromProvider(string typeName, System.Type type)
        {
            if (typeName != null && ByTypeName.TryGetValue(typeName, out DataTypeEnum named) && ToClrType(named) == type)
                return named;
            switch (System.Type.GetTypeCode(type))
            {
                case TypeCode.Int64: return DataTypeEnum.adBigInt;
                case TypeCode.Int32: return DataTypeEnum.adInteger;
                case TypeCode.Int16: return DataTypeEnum.adSmallInt;
                case TypeCode.SByte: return DataTypeEnum.adTinyInt;
                case TypeCode.Byte: return DataTypeEnum.adUnsignedTinyInt;
                case TypeCode.UInt16: return DataTypeEnum.adUnsignedSmallInt;
                case TypeCode.UInt32: return DataTypeEnum.adUnsignedInt;
                case TypeCode.UInt64: return DataTypeEnum.adUnsignedBigInt;
                case TypeCode.Boolean: return DataTypeEnum.adBoolean;
                case TypeCode.Decimal: return DataTypeEnum.adNumeric;
                case TypeCode.Double: return DataTypeEnum.adDouble;
                case TypeCode.Single: return DataTypeEnum.adSingle;
                case TypeCode.DateTime: return DataTypeEnum.adDBTimeStamp;
                case TypeCode.String: return DataTypeEnum.adVarWChar;
            }
            if (type == typeof(Guid)) return DataTypeEnum.adGUID;
            if (type == typeof(byte[])) return DataTypeEnum.adVarBinary;
            if (type == typeof(TimeSpan)) return DataTypeEnum.adDBTime;
            return DataTypeEnum.adVariant;
        }
    }
}
