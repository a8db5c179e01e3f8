// The program's own COM library CDNBase, written from its .NET callers: the session over the company database.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CDNBase.Enums;

namespace CDNBase
{
    /// <summary>
    /// Creates the program's objects (told their session through IInitializeSession) and saves them together:
    /// Save runs in one transaction on the session's connection, calls ISaveable.OnSave of every object the
    /// session created and writes the batch changes of their recordsets.
    /// </summary>
    [ProgId("CDNBase.AdoSession")]
    public class AdoSessionClass : AdoSession
    {
        private readonly LoginClass _login;
        private readonly List<object> _objects = new List<object>();
        private ADODB.Connection _connection;

        /// <summary>A session of the program's current login.</summary>
        public AdoSessionClass() : this(ApplicationClass.CurrentLogin)
        {
        }

        internal AdoSessionClass(LoginClass login)
        {
            if (login == null)
                throw Db.Error("Operator nie jest zalogowany.");
            _login = login;
        }

        public ILogin Login
        {
            get { return _login; }
        }

        /// <summary>The session's own connection to the company database (its transactions are the session's).</summary>
        public ADODB.Connection Connection
        {
            get
            {
                if (_connection == null || _connection.State == (int)ADODB.ObjectStateEnum.adStateClosed)
                {
                    var connection = new ADODB.Connection();
                    connection.Open(_login.ConnectionString((int)DatabaseType.cdnCompany));
                    _connection = connection;
                }
                return _connection;
            }
        }

        public ADODB.Connection ConfigConnection
        {
            get { return _login.Application.Configuration.Connection; }
        }

        public object CreateObject(string ClassID, object Where = null)
        {
            return Create(ClassID, Where, true);
        }

        public object CreateObjectRO(string ClassID, eOpenMode Mode, object Where = null)
        {
            return Create(ClassID, Where, false);
        }

        /// <summary>As CreateObject with the where clause given as text (empty: none).</summary>
        public object CreateObjectEx(string ClassID, string Where, string Options)
        {
            return Create(ClassID, Where, true);
        }

        /// <summary>A collection with a where clause gives the item it selects.</summary>
        private object Create(string classId, object where, bool saved)
        {
            object created = ComClassRegistry.Create(classId);
            (created as IInitializeSession)?.InitializeSession(this);
            if (saved)
                _objects.Add(created);
            var collection = created as ICollection;
            return Db.Given(where) && collection != null ? collection[where] : created;
        }

        public void Save()
        {
            ADODB.Connection connection = Connection;
            bool own = connection.Transaction == null;
            if (own)
                connection.BeginTrans();
            try
            {
                foreach (object saved in _objects.ToArray())
                {
                    (saved as ISaveable)?.OnSave(SaveType.Modify);
                    ADODB.Recordset recordset = (saved as IInitializeRS)?.Recordset;
                    if (recordset != null && recordset.State == (int)ADODB.ObjectStateEnum.adStateOpen
                        && recordset.LockType == ADODB.LockTypeEnum.adLockBatchOptimistic && recordset.ActiveConnection != null)
                        recordset.UpdateBatch();
                }
                if (own)
                    connection.CommitTrans();
            }
            catch
            {
                if (own && connection.Transaction != null)
                    connection.RollbackTrans();
                throw;
            }
        }

        /// <summary>Drops unsaved changes: the session's collections read their items again.</summary>
        public void Resync()
        {
            foreach (object created in _objects.ToArray())
                (created as ICollection)?.Resync();
        }

        public void Dispose()
        {
            _objects.Clear();
            _connection?.Close();
            _connection = null;
        }
    }
}
