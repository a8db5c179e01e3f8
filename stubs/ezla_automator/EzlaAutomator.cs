// Stands in for ezla_automator's EzlaAutomator, EzlaException and IAppConfigProvider (the eZLA report download from ZUS PUE).
// No ZUS service here: every download is refused as an unreachable service (EzlaException code 111, as the caller reads it).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ezla_automator.Dtos.ResponseDto;

namespace ezla_automator
{
    /// <summary>Application settings the automator reads (the caller hands over app.config's appSettings).</summary>
    public interface IAppConfigProvider
    {
        string GetAppSetting(string key);
    }

    public class EzlaException : Exception
    {
        public EzlaException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public class EzlaAutomator
    {
        /// <summary>The connection-error code (the caller turns it into KS_EZUS_RaportNieobecnosciBladPolaczenia).</summary>
        public const int ConnectionErrorCode = 111;

        private readonly string login;
        private readonly DateTime dateFrom;

        public EzlaAutomator(string login, string nip, string password, DateTime dateFrom, string zipPassword,
            string messageDirectory, object logger, IAppConfigProvider appConfigProvider)
        {
            this.login = login;
            this.dateFrom = dateFrom;
        }

        public Task<List<RaportEzlaDto>> ProcessEzlaReportAsync()
        {
            return Task.FromException<List<RaportEzlaDto>>(new EzlaException(ConnectionErrorCode,
                string.Format("ZUS PUE is not reachable from this build (login {0}, reports from {1:yyyy-MM-dd}).", login, dateFrom)));
        }
    }
}
