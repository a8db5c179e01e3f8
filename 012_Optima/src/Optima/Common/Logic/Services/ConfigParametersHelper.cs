/*
 * Reads and writes named configuration values through the context's ConfigAccess. It also reads
 * dynamic configuration variables for the logged-in user and reads one company-table value by
 * number. Every ConfigAccess read and write goes through SetGetConfigValue, which forces
 * ConfigurationOpened to true for the call and then restores the previous flag. If no context is
 * available, the methods return empty strings.
 */
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Services
{
    public class ConfigParametersHelper
    {
        private readonly Optima.Common.IOptimaContext _context;

        public ConfigParametersHelper(Optima.Common.IOptimaContext context)
        {
            // A null argument falls back to the shared OptimaContext.Instance.
            _context = context ?? OptimaContext.Instance;
        }

        public ConfigParametersHelper()
        {
            _context = OptimaContext.Instance;
        }

        public void SetConfigValue(string name, int value)
        {
            this.SetConfigValue(name, value.ToString());
        }

        public int GetConfigIntValue(string name)
        {
            // The stored string is converted by ToInt, including the empty string returned when
            // there is no context.
            return ValueConversions.ObjectExtensions2.ToInt(this.ReadConfigValue(name));
        }

        public string GetConfigValue(string name)
        {
            return this.ReadConfigValue(name);
        }

        public string PobierzZmKonfig(string name)
        {
            if (name.IsNullOrEmpty())
            {
                return string.Empty;
            }

            // DynamicExpression is built from the login, so without a logged-in user the method
            // returns empty.
            if (this._context?.LoginData?.Login == null)
            {
                return string.Empty;
            }

            var value = new DynamicExpression(this._context.LoginData.Login)?.PobierzZmKonfig(name);
            if (value == null)
            {
                return string.Empty;
            }

            return value.ToString();
        }

        private void SetConfigValue(string name, string value)
        {
            this.SetGetConfigValue(name, value, false);
        }

        private string ReadConfigValue(string name)
        {
            return this.SetGetConfigValue(name, string.Empty, true);
        }

        /// <summary>
        /// The get flag selects read or write. A write returns the value it stored, and a missing
        /// context returns empty for both.
        /// </summary>
        private string SetGetConfigValue(string name, string value, bool get)
        {
            var result = string.Empty;

            if (_context != null)
            {
                var log = log4net.LogManager.GetLogger(typeof(ConfigParametersHelper));

                // Saves the caller's ConfigurationOpened state so the forced true value does not
                // outlast this call.
                var prevConfigurationOpened = _context.ConfigAccess.ConfigurationOpened;
                _context.ConfigAccess.ConfigurationOpened = true;
                if (get)
                {
                    result = _context.ConfigAccess.GetValue(name);
                }
                else
                {
                    _context.ConfigAccess.SetValue(name, value);
                    result = value;
                }

                _context.ConfigAccess.ConfigurationOpened = prevConfigurationOpened;
            }

            return result;
        }

        public string SelectConfigValue(int firNumer)
        {
            // The number is appended as digits, so 5 gives WHERE Fir_Numer=5, and IsNull turns a
            // null Fir_Wartosc into ''.
            var sqlCommand = "SELECT TOP 1 IsNull(Fir_Wartosc, '') AS wartosc FROM cdn.Firma WHERE Fir_Numer=" + firNumer;
 
            // Only the concrete OptimaContext exposes Data, so other IOptimaContext
            // implementations get an empty string.
            if (_context is OptimaContext context)
            {
                return context.Data.SqlUtils.GetSqlString(sqlCommand, false);
            }

            return string.Empty;
        }
    }
}
