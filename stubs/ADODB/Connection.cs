// Stands in for Microsoft ActiveX Data Objects (ADODB): the Connection, over a System.Data DbConnection -- one it opens
// from an ADO connection string, or one the program already holds.
using System.Data;
using System.Data.Common;

namespace ADODB
{
    public abstract class _Connection
    {
        private string _connectionString = string.Empty;

        protected _Connection()
        {
        }

        protected _Connection(DbConnection connection, DbTransaction transaction)
        {
            DbConnection = connection;
            Transaction = transaction;
        }

        /// <summary>The System.Data connection under this one.</summary>
        public DbConnection DbConnection { get; private set; }

        /// <summary>The transaction the connection's commands run in (BeginTrans starts one; the owner of the DbConnection may set it).</summary>
        public DbTransaction Transaction { get; set; }

        public int CommandTimeout { get; set; } = 30;

        public int ConnectionTimeout { get; set; } = 15;

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

        public string ConnectionString
        {
            get { return _connectionString.Length == 0 && DbConnection != null ? DbConnection.ConnectionString : _connectionString; }
            set
            {
                if (State != (int)ObjectStateEnum.adStateClosed) throw Ado.Error(Ado.ErrOpen);
                _connectionString = value ?? string.Empty;
            }
        }

        public int State
        {
            get { return DbConnection != null && DbConnection.State == ConnectionState.Open ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (State != (int)ObjectStateEnum.adStateClosed) throw Ado.Error(Ado.ErrOpen);
            if (!string.IsNullOrEmpty(ConnectionString)) _connectionString = ConnectionString;
            if (DbConnection == null || _connectionString.Length > 0)
                DbConnection = Ado.CreateConnection(_connectionString, UserID, Password, ConnectionTimeout);
            Ado.Run(() => { DbConnection.Open(); return 0; });
        }

        public void Close()
        {
            if (State == (int)ObjectStateEnum.adStateClosed) return;
            Transaction?.Dispose();
            Transaction = null;
            DbConnection.Close();
        }

        /// <summary>Runs SQL text (Options: CommandTypeEnum, optionally with adExecuteNoRecords); rows come back as a read-only recordset.</summary>
        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            int type = Options == -1 ? (int)CommandTypeEnum.adCmdText : Options & 0x30F;
            DbCommand command = Ado.CreateCommand(this, CommandText, type == 0 ? (int)CommandTypeEnum.adCmdText : type, null, CommandTimeout);
            var recordset = new Recordset();
            recordset.Connect(this, CommandText);
            int affected;
            if (Options != -1 && (Options & (int)ExecuteOptionEnum.adExecuteNoRecords) != 0)
                affected = Ado.Run(() => command.ExecuteNonQuery());
            else
                recordset.Load(command, out affected);
            RecordsAffected = affected;
            return recordset;
        }

        /// <summary>Starts a transaction; returns its nesting level (the providers nest none, so 1).</summary>
        public int BeginTrans()
        {
            if (State == (int)ObjectStateEnum.adStateClosed) throw Ado.Error(Ado.ErrClosed);
            if (Transaction != null) throw Ado.Error(Ado.ErrNotAllowed);
            Transaction = Ado.Run(() => DbConnection.BeginTransaction());
            return 1;
        }

        public void CommitTrans()
        {
            if (Transaction == null) throw Ado.Error(Ado.ErrNotAllowed);
            Ado.Run(() => { Transaction.Commit(); return 0; });
            Transaction = null;
        }

        public void RollbackTrans()
        {
            if (Transaction == null) throw Ado.Error(Ado.ErrNotAllowed);
            Ado.Run(() => { Transaction.Rollback(); return 0; });
            Transaction = null;
        }
    }

    public class Connection : _Connection
    {
        public Connection()
        {
        }

        /// <summary>An ADO connection over a connection the program already opened (and, optionally, its transaction).</summary>
        public Connection(DbConnection connection, DbTransaction transaction = null) : base(connection, transaction)
        {
        }
    }

    public class ConnectionClass : Connection
    {
    }
}
