using Optima.Common.Helpers;

namespace Optima.Common.Logic.IBard24.Backup.Data
{
    /// <summary>
    /// Represents connection data (this is an immutable class).
    /// </summary>
    public class OpIBard24ConnectionData
    {
        /// <summary>
        /// Shared instance returned for every missing row. HasData is false because the address and
        /// token are empty.
        /// </summary>
        public static readonly OpIBard24ConnectionData Empty = new OpIBard24ConnectionData(string.Empty, string.Empty, string.Empty);
        private readonly string _serverName;
        private readonly string _apiAddress;
        private readonly string _token;
        /// <summary>
        /// Filled in on first read, so this field is the one mutable member despite the class being
        /// called immutable.
        /// </summary>
        private bool? _isLocal;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpIBard24ConnectionData"/> class with the specified parameters.
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="apiAddress">API address</param>
        /// <param name="token">API token</param>
        public OpIBard24ConnectionData(string serverName, string apiAddress, string token)
        {
            _serverName = serverName;
            _apiAddress = apiAddress;
            _token = token;
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
        }

        /// <summary>
        /// Gets the API address.
        /// </summary>
        public string ApiAddress
        {
            get { return _apiAddress; }
        }

        /// <summary>
        /// Gets the token.
        /// </summary>
        public string Token
        {
            get { return _token; }
        }

        /// <summary>
        /// Specifies whether the data is not empty.
        /// </summary>
        public bool HasData
        {
            get
            {
                // An address with no token counts as no data, which is the state right after
                // SaveApiAddress.
                return !string.IsNullOrEmpty(ApiAddress) && !string.IsNullOrEmpty(Token);
            }
        }

        /// <summary>
        /// Gets whether <see cref="ServerName"/> is set to the local server name.
        /// </summary>
        public bool IsLocal
        {
            get
            {
                if (!_isLocal.HasValue)
                {
                    // The name lookup runs once per instance; the result is reused and not
                    // refreshed if the host's names change.
                    _isLocal = DnsHelper.IsLocalHostName(ServerName);
                }
                return _isLocal.Value;
            }
        }
    }
}
