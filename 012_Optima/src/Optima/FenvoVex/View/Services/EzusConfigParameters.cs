/*
 * Reads and writes the e-ZUS absence report settings in the Optima configuration through
 * ConfigAccess on every access, with nothing cached. The login is stored as is, both passwords as
 * AES ciphertext in Base64, and the last download date as text. Without a context, reads give ""
 * and writes are dropped.
 */
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Optima.FenvoVex.View.Services
{
    public class EZusConfigParameters
    {
        private readonly IOptimaContext _context;
        /// <summary>
        /// Field initializers run before constructor bodies, so both constructors can build
        /// _aesHelper from this key.
        /// </summary>
        private readonly byte[] cryptKey = Encoding.ASCII.GetBytes("<EZUS_CRYPT_KEY>");

        public EZusConfigParameters(IOptimaContext context)
        {
            _context = context;
            _aesHelper = new AesHelper(cryptKey);
        }
        public EZusConfigParameters()
        {
            _context = OptimaContext.Instance;
            _aesHelper = new AesHelper(cryptKey);
        }

        private readonly AesHelper _aesHelper;
        public string Login
        {
            get { return GetConfigValue("RaportNieobecnosciEZusLogin"); }
            set { SetConfigValue("RaportNieobecnosciEZusLogin", value); }
        }

        public string Password
        {
            get { return Decrypt(GetConfigValue("RaportNieobecnosciEZusHaslo")); }
            set { SetConfigValue("RaportNieobecnosciEZusHaslo", Encrypt(value)); }
        }
        public string PasswordForZip
        {
            get { return Decrypt(GetConfigValue("RaportNieobecnosciEZusHasloDoZip")); }
            set { SetConfigValue("RaportNieobecnosciEZusHasloDoZip", Encrypt(value)); }
        }

        /// <summary>
        /// Each call reads all three values and decrypts both passwords.
        /// </summary>
        public bool IsConfigurationCorrect =>
            !string.IsNullOrEmpty(Login) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(PasswordForZip);

        public DateTime LastCheckDate
        {
            get => GetConfigLastCheckDate();
            set => SetConfigValue("RaportNieobecnosciEZusDataPobrania", value.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Null or empty text stays "" in both directions, so an unset password never reaches
        /// Base64 parsing.
        /// </summary>
        private string Encrypt(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : Convert.ToBase64String(_aesHelper.Encrypt(text));
        }

        private string Decrypt(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : _aesHelper.Decrypt(Convert.FromBase64String(text));
        }

        private void SetConfigValue(string key, string value)
        {
            _context?.ConfigAccess.SetValue(key, value);
        }

        private string GetConfigValue(string key)
        {
            var value = string.Empty;
            if (_context != null)
                value = _context.ConfigAccess.GetValue(key);
            return value;
        }

        private DateTime GetConfigLastCheckDate()
        {
            // The stored text must match the pattern exactly; an unset value reads as "" and makes
            // ParseExact throw.
            var dateTime = DateTime.ParseExact(GetConfigValue("RaportNieobecnosciEZusDataPobrania"), 
                "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // A date 31 or more whole days old is replaced: one 90 days back becomes now minus 31
            // days, keeping the current time of day.
            if ((DateTime.Now - dateTime).Days > 30)
                dateTime = DateTime.Now.AddDays(-31);
            return dateTime;
        }
    }
}
