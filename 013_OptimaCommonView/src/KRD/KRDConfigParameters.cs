/*
 * Reads and writes KRD settings in the program configuration through the context's ConfigAccess.
 * Each property goes through GetValue or SetValue down to SetParamValue, which forces
 * ConfigurationOpened to true for that one call and then restores its earlier value. The
 * parameterless constructor binds to the shared OptimaContext instance. Values are reread from
 * configuration on every property access, so Check performs two reads.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.Logic;


namespace Optima.Common.View.KRD
{
    public class KRDConfigParameters
    {
        private readonly IOptimaContext m_context;
        /// <summary>
        /// A null context is kept as is; then every read returns an empty string and every write is
        /// dropped.
        /// </summary>
        public KRDConfigParameters(IOptimaContext context)
        {
            m_context = context;
        }
        public KRDConfigParameters()
        {
            m_context = Optima.Common.Logic.OptimaContext.Instance;
        }
        public string Login
        {
            get { return GetValue("KRDLogin"); }
            set { SetValue("KRDLogin", value); }
        }
        public string Password
        {
            get { return GetValue("KRDPassword"); }
            set { SetValue("KRDPassword", value); }
        }
        public int PayableMonitoring
        {
            // A non-empty stored value must parse as an int; an empty one gives 0. Convert.ToInt32
            // throws on text that isn't a number.
            get
            {
                string stored = GetValue("KRDPayableMonitoring");
                return string.IsNullOrEmpty(stored) ? 0 : Convert.ToInt32(stored);
            }
            set { SetValue("KRDPayableMonitoring", value.ToString()); }
        }

        private void SetValue(string paramName, string value)
        {
            SetValueParmOper(paramName, value);
        }
        private string GetValue(string paramName)
        {
            return GetValueParmOper(paramName);
        }
        private void SetValueParmOper(string paramName, string value)
        {
            SetParamValue(paramName, value, false);
        }
        private string GetValueParmOper(string paramName)
        {
            return SetParamValue(paramName, string.Empty, true);
        }
        /// <summary>
        /// One routine serves both directions: getValue true reads paramName and ignores value,
        /// while false writes value and returns it.
        /// </summary>
        private string SetParamValue(string paramName, string value, bool getValue)
        {
            string retVal = string.Empty;

            if (m_context != null)
            {
                // The earlier flag is saved so that a configuration that was already opened stays
                // opened after the call.
                bool initialSetting = m_context.ConfigAccess.ConfigurationOpened;

                m_context.ConfigAccess.ConfigurationOpened = true;
                if (getValue)
                {
                    retVal = m_context.ConfigAccess.GetValue(paramName);
                }
                else
                {
                    m_context.ConfigAccess.SetValue(paramName, value);
                    retVal = value;
                }
                // If the configuration call throws, this restore is skipped and the flag stays
                // true.
                m_context.ConfigAccess.ConfigurationOpened = initialSetting;
            }

            return retVal;
        }

        public bool Check()
        {
            return !Login.IsNullOrEmpty() && !Password.IsNullOrEmpty();
        }
    }
}
