// The program's own COM library CDNBase, written from its .NET callers: the operator's login into a company.
using System.Collections.Generic;
using CDNBase.Enums;

namespace CDNBase
{
    public class LoginClass : ILogin
    {
        /// <summary>Positions of the licensed-modules array (enough for every module position the program knows).</summary>
        private const int ModulePositions = 64;

        private readonly ApplicationClass _application;
        private readonly FirmClass _firm;
        private readonly ParametryOperatoraClass _operator;
        private readonly Dictionary<int, Stack<ADODB.Connection>> _pool = new Dictionary<int, Stack<ADODB.Connection>>();
        private readonly List<ADODB.Connection> _connections = new List<ADODB.Connection>();
        private AdoSessionClass _session;

        internal LoginClass(ApplicationClass application, FirmClass firm, ParametryOperatoraClass operatorParameters)
        {
            _application = application;
            _firm = firm;
            _operator = operatorParameters;
            // The key grants no module (no key exists here).
            Moduly = new int[ModulePositions];
        }

        public Application Application
        {
            get { return _application; }
        }

        public IFirm Firm
        {
            get { return _firm; }
        }

        public int OperatorID
        {
            get { return _operator.ID; }
        }

        public ParametryOperatora OperatorParam
        {
            get { return _operator; }
        }

        public int[] Moduly { get; private set; }

        /// <summary>How the operator's operations are registered (the operator's Ope_RejestrujOperacjeOperatora).</summary>
        public int RejestrujOperacjeOperatora
        {
            get { return _operator.Number(nameof(RejestrujOperacjeOperatora)); }
        }

        public AdoSession CreateSession()
        {
            return new AdoSessionClass(this);
        }

        /// <summary>Creates an object in the login's own session.</summary>
        public object CreateObject(string ClassID)
        {
            return (_session ?? (_session = new AdoSessionClass(this))).CreateObject(ClassID);
        }

        /// <summary>The connection string of the company database, or (DatabaseType.cdnDefaultBase) of the configuration.</summary>
        internal string ConnectionString(int type)
        {
            if (type == (int)DatabaseType.cdnDefaultBase)
                return ((DatabaseBase)_application.Configuration).Template;
            if (_firm == null)
                throw Db.Error("Operator nie jest zalogowany do firmy.");
            return _firm.Template;
        }

        /// <summary>An open connection from the pool of that kind (a new one when the pool is empty).</summary>
        public ADODB.Connection GetConnection(int Type)
        {
            Stack<ADODB.Connection> pool;
            while (_pool.TryGetValue(Type, out pool) && pool.Count > 0)
            {
                ADODB.Connection pooled = pool.Pop();
                if (pooled.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    return pooled;
            }
            var connection = new ADODB.Connection();
            connection.Open(ConnectionString(Type));
            _connections.Add(connection);
            return connection;
        }

        public void PushBackConnection(ADODB.Connection Connection, int Type)
        {
            Stack<ADODB.Connection> pool;
            if (!_pool.TryGetValue(Type, out pool))
                _pool[Type] = pool = new Stack<ADODB.Connection>();
            pool.Push(Connection);
        }

        /// <summary>Closes the login's connections and its session.</summary>
        internal void Close()
        {
            _session?.Dispose();
            _session = null;
            foreach (ADODB.Connection connection in _connections)
                connection.Close();
            _connections.Clear();
            _pool.Clear();
            _firm?.DestroyConnection();
        }
    }
}
