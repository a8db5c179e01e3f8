/*
 * Reads and writes SMS settings through ConfigParametersHelper, built in the constructor from the
 * given context. Sender and mail account each exist at firm and program level; SenderId and
 * MailAccountId take the firm value when it is positive and otherwise fall back to the program
 * value. MailAccount then turns the chosen account id into an address by querying the database.
 */
using Optima.Common.DataAccess;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Sms
{
    public class SmsConfigParameters
    {
        private readonly IOptimaContext _context;

        private readonly ConfigParametersHelper _configHelper;

        public string CustomerId => _configHelper?.GetConfigValue("CIVKlientID");
        
        public string CustomerPin => _configHelper?.GetConfigValue("CIVKlientPIN");

        public int SmsProgramNadawcaId
        {
            get { return _configHelper?.GetConfigIntValue("SmsProgramNadawcaId") ?? 0; }
            set { _configHelper?.SetConfigValue("SmsProgramNadawcaId", value); }
        }

        public int SmsProgramMailAccountId
        {
            get { return _configHelper.GetConfigIntValue("SmsProgramMailAccountId"); }
            set { _configHelper.SetConfigValue("SmsProgramMailAccountId", value); }
        }

        public int SmsFirmaNadawcaId
        {
            get { return _configHelper.GetConfigIntValue("SmsFirmaNadawcaId"); }
            set { _configHelper.SetConfigValue("SmsFirmaNadawcaId", value); }
        }

        public int SmsFirmaMailAccountId
        {
            get { return _configHelper.GetConfigIntValue("SmsFirmaMailAccountId"); }
            set { _configHelper.SetConfigValue("SmsFirmaMailAccountId", value); }
        }

        /// <summary>
        /// Example: SmsFirmaNadawcaId 0 and SmsProgramNadawcaId 7 give 7; SmsFirmaNadawcaId 3 gives
        /// 3 whatever the program value.
        /// </summary>
        public int SenderId
        {
            get
            {
                var fromFirmId = this.SmsFirmaNadawcaId;
                if (fromFirmId > 0)
                    return fromFirmId;

                return this.SmsProgramNadawcaId;
            }
        }

        public int MailAccountId
        {
            get
            {
                var fromFirmMaiLAccount = this.SmsFirmaMailAccountId;
                if (fromFirmMaiLAccount > 0)
                    return fromFirmMaiLAccount;

                return this.SmsProgramMailAccountId;
            }
        }

        /// <summary>
        /// Returns the e-mail of the chosen account, limited to rows with MKE_Nieaktywne = 0, or an
        /// empty string when the id is 0 or less. The context is cast to IOptimaDataContext, so a
        /// context of another type throws InvalidCastException here.
        /// </summary>
        public string MailAccount
        {
            get
            {
                int accountId = this.MailAccountId;
                if (accountId > 0)
                {
                    string query = "SELECT TOP 1 MKE_EMail FROM CDN.MailKontaEMail WHERE MKE_Nieaktywne = 0 AND MKE_MKEId = " + accountId.ToString();
                    return ((IOptimaDataContext)_context).Data.SqlUtils.GetSqlString(query, true);
                }

                return string.Empty;

            }
        }

        /// <summary>
        /// Stored as an integer: true writes 1 and false 0, and any non-zero stored value reads as
        /// true.
        /// </summary>
        public bool ObslugaUTF8
        {
            get { return _configHelper.GetConfigIntValue("SMSObslugaUTF8") != 0; }
            set { _configHelper.SetConfigValue("SMSObslugaUTF8", value ? 1 : 0); }
        }

        public SmsConfigParameters(IOptimaContext context)
        {
            _context = context;
            _configHelper = new ConfigParametersHelper(context);
        }

    }
}
