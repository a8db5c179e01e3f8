/*
 * Reads the parameters declared inside an sPrint report definition and converts them to and from
 * the application's dynamic parameters. Each public method builds a fresh SPrintDocumentPrinter
 * from the five values stored by the constructor plus the caller's report bytes, then asks it for
 * the report's parameters. ReadOptimaDynamicParametersFromReportDefinition turns each supported
 * parameter into a "@PAR ?@ … @? PAR@" definition text, parses that into a DynamicParameter, and
 * keys the result by its Name. SetAndGetDynamicParameters goes the other way: it matches report
 * parameters by upper-cased name against supplied dynamic parameters and returns typed sPrint
 * parameter objects for the ones that match. Parameters of unsupported types are skipped in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Common.Logic.DynamicParametersLanguage;
using log4net;
using Logging;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    public class WykonywaczWydrukuDedykowany_sPrint2_Params
    {
        private static readonly ILog m_logger = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_Params));
        private static readonly Log4NetSPrintLogger logger = new Log4NetSPrintLogger(m_logger);

        private SPrintInstallation m_sPrintInstallation;
        protected ClientInfo m_sPrintClientInfo;
        protected LicenseInfo m_sPrintLicenseInfo;
        private string m_sPrintReportID = "";
        private string m_sPrintUserID = "";

        /// <summary>
        /// Stores the values unchanged, without validation, so a null passed here reaches every
        /// printer created later.
        /// </summary>
        public WykonywaczWydrukuDedykowany_sPrint2_Params(SPrintInstallation _sPrintInstallation, ClientInfo _clientInfo, LicenseInfo _licenseInfo, string _reportID, string _userID)
        {
            m_sPrintInstallation = _sPrintInstallation;
            m_sPrintClientInfo = _clientInfo;
            m_sPrintLicenseInfo = _licenseInfo;
            m_sPrintReportID = _reportID;
            m_sPrintUserID = _userID;
        }


        /// <summary>
        /// Returns the printer's parameter sequence as is, with no filtering or conversion.
        /// </summary>
        public IEnumerable<DocumentParameter> GetReportParameters(byte[] _reportBytes)
        {
            var documentPrinter = new SPrintDocumentPrinter(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, _reportBytes, WykonywaczWydrukuDedykowany_sPrint2_Params.logger);
            var parameters = documentPrinter.GetParameters();

            return parameters;
        }

        public IDictionary<string, DynamicParameter> ReadOptimaDynamicParametersFromReportDefinition(byte[] _reportBytes)
        {
            IDictionary<string, DynamicParameter> dynamicParameters = new Dictionary<string, DynamicParameter>();
            var documentPrinter = new SPrintDocumentPrinter(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, _reportBytes, WykonywaczWydrukuDedykowany_sPrint2_Params.logger);
            var parameters = documentPrinter.GetParameters();

            string tmp;

            foreach (DocumentParameter parameter in parameters)
            {
                // The definition prefix is reset on each pass, so every parameter produces its own
                // independent definition text.
                tmp = "@PAR ?@";
                string pName = parameter.Name;
                ParameterType pType = parameter.Type;

                string name = pName;
                string val = parameter.ValueToString();

                // A single trailing colon is dropped from the label but kept in pName, so a
                // parameter "Start:" yields the label "Start" while the original name still
                // carries the colon.
                if ((name.Length >= 1) && (name.Substring(name.Length - 1, 1) == ":"))
                {
                    name = name.Substring(0, name.Length - 1);
                }

                switch (pType)
                {
                    case ParameterType.String:
                        // Each definition has the shape type code, pipe, original name, pipe,
                        // label with colon, then the value; a string value is wrapped in single
                        // quotes, and null becomes ''.
                        tmp = tmp + "S255|" + pName + "|" + name + ":";
                        string sVal = string.Empty;
                        if (val != null)
                        {
                            sVal = val;
                        }
                        tmp = tmp + "'" + sVal + "'";
                        break;
                    case ParameterType.Int64:
                        // The Int64 text from ValueToString is inserted as is, and null becomes
                        // "0".
                        tmp = tmp + "n-9|" + pName + "|" + name + ":";
                        var lVal = "0";
                        if (val != null)
                        {
                            lVal = val;
                        }
                        tmp = tmp + lVal;

                        break;
                    case ParameterType.Double:
                        tmp = tmp + "n-14.4|" + pName + "|" + name + ":";

                        // Parsing and re-formatting with en-US keeps a dot as the decimal
                        // separator, so "2.5000" becomes 2.5 and is written as "2.5". Only a null
                        // value keeps the four-digit "0.0000" form.
                        var invC = new CultureInfo("en-US");
                        string dVal = "0.0000";
                        if (val != null)
                        {
                            dVal = Convert.ToString(Convert.ToDouble(val, invC), invC);
                        }
                        tmp = tmp + dVal;

                        break;
                    case ParameterType.Boolean:
                        tmp = tmp + "X|" + pName + "|" + name + ":";
                        string bVal = "0";
                        if (val != null)
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any letter case, and
                            // any other text throws FormatException, which ends the whole method.
                            bVal = Convert.ToBoolean(val) ? "1" : "0";
                        }
                        tmp = tmp + bVal;

                        break;
                    case ParameterType.DateTime:
                        tmp = tmp + "D17|" + pName + "|" + name + ":";
                        string dtVal = "{Today()}";
                        // Convert.ToDateTime on a null string gives DateTime.MinValue, which
                        // selects the "{Today()}" expression. Non-null text is parsed with the
                        // current culture.
                        DateTime dtTmp = Convert.ToDateTime(val);
                        if (dtTmp != DateTime.MinValue)
                        {
                            // Writes month, day, year in that order, so 7 March 2024 becomes
                            // "{Date(3, 7, 2024)}".
                            dtVal = "{Date(" + dtTmp.Month.ToString() + ", " + dtTmp.Day.ToString() + ", " + dtTmp.Year.ToString() + ")}";
                        }
                        tmp = tmp + dtVal;

                        break;
                    default:
                        // An unsupported type skips the suffix and the Add, so no entry is
                        // produced for that parameter.
                        continue;
                }

                tmp = tmp + "@? PAR@";

                var dynamicParameter = new DynamicParameter(tmp);

                // Dictionary.Add throws ArgumentException if two report parameters parse to the
                // same Name.
                dynamicParameters.Add(dynamicParameter.Name, dynamicParameter);
            }

            return dynamicParameters;
        }

        /// <summary>
        /// Builds the list of values to send to sPrint. With a non-negative _copyNumber, the
        /// copy-number variable is filled from it, whatever the dictionary holds.
        /// </summary>
        public ICollection<DocumentParameter> SetAndGetDynamicParameters(byte[] _reportBytes, IDictionary<string, DynamicParameter> _dynamicParameters, int _copyNumber)
        {
            var documentPrinter = new SPrintDocumentPrinter(m_sPrintInstallation, m_sPrintClientInfo, m_sPrintLicenseInfo, m_sPrintReportID, m_sPrintUserID, _reportBytes, WykonywaczWydrukuDedykowany_sPrint2_Params.logger);
            // A null dictionary returns the report's own parameters. The `as` cast yields null if
            // the returned sequence is not an ICollection.
            if (_dynamicParameters == null)
            {
                return documentPrinter.GetParameters() as ICollection<DocumentParameter>;
            }
            var parameters = documentPrinter.GetParameters();

            ICollection<DocumentParameter> processedParameters = new List<DocumentParameter>();

            foreach (var parameter in parameters)
            {
                string pName = parameter.Name;
                // The lookup key is the full upper-cased name, trailing colon included, so an
                // entry matches only if the dictionary key has that exact form or the dictionary
                // compares keys case-insensitively.
                string key = pName.ToUpper();

                ParameterType pType = parameter.Type;

                switch (pType)
                {
                    case ParameterType.String:
                        if (_dynamicParameters.TryGetValue(key, out var stringDynamicParameter))
                        {
                            if (stringDynamicParameter.ValueType == DynamicParameterValueType.Complex)
                            {
                                // For Complex values the code is passed, not the ID; any other
                                // value type goes through Convert.ToString, where null becomes an
                                // empty string.
                                processedParameters.Add(new StringParameter(pName, Convert.ToString(stringDynamicParameter.ComplexValueCode)));
                            }
                            else
                            {
                                processedParameters.Add(new StringParameter(pName, Convert.ToString(stringDynamicParameter.Value)));
                            }
                        }
                        break;
                    case ParameterType.Int64:
                        // For example, with _copyNumber 2 the copy-number variable is sent as 2
                        // even if the dictionary has an entry for it; with -1 it is looked up like
                        // any other parameter.
                        if (_copyNumber >= 0 && key.ToUpper() == Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII.ToUpper())
                        {
                            processedParameters.Add(new IntParameter(pName, _copyNumber));
                        }
                        else if (_dynamicParameters.TryGetValue(key, out var integerDynamicParameter))
                        {
                            if (integerDynamicParameter.ValueType == DynamicParameterValueType.Complex)
                            {
                                processedParameters.Add(new IntParameter(pName, integerDynamicParameter.ComplexValueID));
                            }
                            else
                            {
                                // Convert.ToInt32 throws OverflowException for values outside the
                                // Int32 range and FormatException for non-numeric text; neither
                                // exception is caught.
                                processedParameters.Add(new IntParameter(pName, Convert.ToInt32(integerDynamicParameter.Value)));
                            }
                        }
                        break;
                    case ParameterType.Double:
                        if (_dynamicParameters.TryGetValue(key, out var doubleDynamicParameter))
                        {
                            var invC = new CultureInfo("en-US");
                            double vDouble = 0;

                            if (doubleDynamicParameter.ValueType == DynamicParameterValueType.DecimalNumber)
                            {
                                // Null or empty text gives 0. Only InvalidCastException is caught,
                                // so text that cannot be parsed still throws FormatException out
                                // of the method.
                                try
                                {
                                    if (String.IsNullOrEmpty(Convert.ToString(doubleDynamicParameter.Value)))
                                    {
                                        vDouble = 0;
                                    }
                                    else
                                    {
                                        vDouble = Convert.ToDouble(doubleDynamicParameter.Value, invC);
                                    }
                                }
                                catch (InvalidCastException)
                                {
                                }
                            }
                            else if (doubleDynamicParameter.ValueType == DynamicParameterValueType.Boolean)
                            {
                                try
                                {
                                    vDouble = doubleDynamicParameter.BooleanValue ? 1 : 0;
                                }
                                catch (InvalidCastException)
                                {
                                }
                            }
                            else if (doubleDynamicParameter.ValueType == DynamicParameterValueType.Complex)
                            {
                                try
                                {
                                    vDouble = Convert.ToDouble(doubleDynamicParameter.ComplexValueID);
                                }
                                catch (InvalidCastException)
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    vDouble = Convert.ToDouble(doubleDynamicParameter.Value, invC);
                                }
                                catch (InvalidCastException)
                                {
                                }
                            }

                            Convert.ToString(Convert.ToDecimal(vDouble, invC), invC);
                            // A Double is added whenever the key matched, so a caught cast failure
                            // sends 0 rather than leaving the parameter out.
                            processedParameters.Add(new DoubleParameter(pName, vDouble));
                        }
                        break;
                    case ParameterType.Boolean:
                        if (_dynamicParameters.TryGetValue(key, out var boolDynamicParameter))
                        {
                            // BooleanValue is used whatever the entry's ValueType, with no check
                            // like the one made for dates.
                            processedParameters.Add(new Dalnerix.BI.sPrint.Integration.Models.BoolParameter(pName, boolDynamicParameter.BooleanValue));
                        }
                        break;
                    case ParameterType.DateTime:
                        // A matching entry is used only if it is Date-typed and its year is 1800
                        // or later; otherwise the parameter is left out of the result.
                        if (_dynamicParameters.TryGetValue(key, out var dateTimeDynamicParameter) && dateTimeDynamicParameter.ValueType == DynamicParameterValueType.Date)
                        {
                            if (dateTimeDynamicParameter.DateTimeValue.Year >= 1800)
                            {
                                processedParameters.Add(new DateTimeParameter(pName, dateTimeDynamicParameter.DateTimeValue));
                            }
                        }
                        break;
                    default:
                        // Other parameter types are never added to the result.
                        continue;
                }
            }

            // Holds only the report parameters that found a value, in the order the printer listed
            // them.
            return processedParameters;
        }
    }
}
