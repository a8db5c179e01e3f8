/*
 * Carries a message together with two client log sizes, the client version and the client language
 * as a send-message package with its own type code. When it is built from a RawPackage, the base
 * constructor consumes its own part of the payload first, and this class then reads its four
 * fields in sequence. GetRawPackage appends the same four fields after the base output, so the
 * reading and writing sides must keep one order.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.ReportingPackages
{
    public class AddReportLogsPackage : BaseSendMessagePackage
    {
        private const ushort packageType = 5640;

        private int _logAgentSize;
        public int LogAgentSize
        {
            get { return _logAgentSize; }
        }

        private int _logServiceSize;
        public int LogServiceSize
        {
            get { return _logServiceSize; }
        }

        private string _clientVersion;
        public string ClientVersion
        {
            get { return _clientVersion; }
        }

        private string _clientLang;
        public string ClientLang
        {
            get { return _clientLang; }
        }

        public AddReportLogsPackage(RawPackage package) : base(package, (PackageTypes)packageType)
        {
			// The read order mirrors the writes in GetRawPackage: two Int32 sizes, then the
			// version string, then the language string.
			_logAgentSize = package.ReadInt32();
            _logServiceSize = package.ReadInt32();
            _clientVersion = package.ReadString();
            _clientLang = package.ReadString();
        }

        public AddReportLogsPackage(string message, int agentLogSize, int serviceLogSize, string clientVersion,
            string language) : base(message, (PackageTypes)packageType)
        {
            _logAgentSize = agentLogSize;
            _logServiceSize = serviceLogSize;
            _clientVersion = clientVersion;
            _clientLang = language;
        }

        internal override RawPackage GetRawPackage()
        {
            RawPackage package = base.GetRawPackage();
            package.WriteInt32(_logAgentSize);
            package.WriteInt32(_logServiceSize);
            package.WriteString(_clientVersion);
            package.WriteString(_clientLang);
            return package;
        }
    }
}
