/*
 * Immutable pair of a connection string and an OpDbCredential kept beside it rather than inside
 * it.
 */
using System.Security;

namespace Optima.Common.DataAccess.SqlClient
{
    public class OpDbSecureConnectionInfo
    {
        private readonly string _connectionString;
        private readonly OpDbCredential _credential;
        
        /// <summary>
        /// With this constructor Credential stays null; callers must check for that.
        /// </summary>
        public OpDbSecureConnectionInfo(string connectionString)
        { 
            _connectionString = connectionString; 
        }
        
        public OpDbSecureConnectionInfo(string connectionString, OpDbCredential credential)
        {
            _connectionString = connectionString;
            _credential = credential;
        }

        public string ConnectionString { get { return _connectionString; }  }
        public OpDbCredential Credential { get { return _credential; } }
    }
}
