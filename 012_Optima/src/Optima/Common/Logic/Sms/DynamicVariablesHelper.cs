/*
 * Builds the global dynamic variables that SMS templates can refer to, using the login passed to
 * the constructor: the system currency, the application title and name, operator data, server and
 * database names, configuration values read through DynamicExpression, payroll lock flags from the
 * operator parameters, and the CIV flag. Each read of GlobalDynamicVariables builds a new
 * dictionary from scratch, so nothing is cached and the values reflect the login at that moment.
 * Keys are the upper-cased variable names, while each DynamicVariable keeps the name as written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using CDNBase;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Sms
{
    public class DynamicVariablesHelper
    {
        private readonly ILogin _login = null;

        public DynamicVariablesHelper(ILogin login)
        {
            _login = login;
        }

        /// <summary>
        /// Entries go in through Dictionary.Add, so a name repeated after upper-casing would throw
        /// ArgumentException and abort the whole build. The accounting and payroll entries are
        /// added only when the login has a firm, so callers must not assume those keys exist.
        /// </summary>
        private Dictionary<string, DynamicVariable> GetGlobalDynamicVariables()
        {
            Dictionary<string, DynamicVariable> localDictionary = new Dictionary<string, DynamicVariable>();

            var dyn = new DynamicExpression(_login);

            // Globalne

            this.AddDictionaryValue(localDictionary, "CDN_WalutaSys", dyn.SystemCurrencySymbol, DynamicVariableValueType.Text, DynamicVariableValueRange.Global);
            // The title comes from LocalAppTitleValue, which reads the assembly version and
            // licence state on each call.
            this.AddDictionaryValue(localDictionary, "CDN_Aplikacja", LocalAppTitleValue, DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp);
            this.AddDictionaryValue(localDictionary, "CDN_AplikacjaNazwa", LocalAppName, DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp);

            // Logon
            int operatorId = _login.OperatorID;
            // OperatorID, CDN_OperatorID and OperatorGidNumer all hold the same operator id, read
            // once into operatorId.
            this.AddDictionaryValue(localDictionary, "OperatorID", operatorId, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "CDN_OperatorID", operatorId, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "OperatorKod", _login.OperatorParam.Akronim, DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "OperatorGidNumer", operatorId, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            // StanowiskoID and StanowiskoGidNumer carry the operator id as well, while
            // StanowiskoKod and Moduly get fixed values rather than data from the login.
            this.AddDictionaryValue(localDictionary, "StanowiskoID", operatorId, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "StanowiskoKod", "-N/A-", DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "StanowiskoGidNumer", operatorId, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            this.AddDictionaryValue(localDictionary, "Moduly", string.Empty, DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);

            // DB
            this.AddDictionaryValue(localDictionary, "CDN_Serwer", _login.Firm != null ? _login.Firm.Server : "", DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalDB);
            
            // Firm is checked for null here, as it is for the server entry just above.
            var dbName = _login.Firm != null ? _login.Firm.Database : "";
            this.AddDictionaryValue(localDictionary, "CDN_Baza", dbName, DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalDB);

            // OOW
            if (_login.Firm != null)
            {             
                // This overload stores the result of PobierzZmKonfig for the named setting; here
                // the variable and setting names match, while OObId reads BiezOkresObr.
                this.AddDictionaryValue(localDictionary, "RodzajKsiegowosci", "RodzajKsiegowosci", DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg, dyn);
                this.AddDictionaryValue(localDictionary, "OObId", "BiezOkresObr", DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg, dyn);
                
                bool accWalutowe = false;
                if (dyn.PobierzZmKonfig("ObslugaKontWal".ToUpper()).ToString() == string.Empty)
                    accWalutowe = true;
                else accWalutowe = false;

                this.AddDictionaryValue(localDictionary, "KontaWalutowe", accWalutowe, DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalKsg);
                this.AddDictionaryValue(localDictionary, "TypStronKsiegowych", "TypStronKsiegowych", DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg, dyn);

                // PLC
                this.AddDictionaryValue(localDictionary, "CDN_BlokadaPlac", Convert.ToBoolean(_login.OperatorParam.BlokadaPlac), DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                // Two pairs of entries share a source field: BlokadaPlac feeds CDN_BlokadaPlac and
                // BlokRozlPrac, and BlokadaDanychPlacowych feeds BlokDanychPlac and
                // CDN_BlokadaDanychPlacowych.
                this.AddDictionaryValue(localDictionary, "BlokRozlPrac", Convert.ToBoolean(_login.OperatorParam.BlokadaPlac), DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                this.AddDictionaryValue(localDictionary, "BlokDanychPlac", Convert.ToBoolean(_login.OperatorParam.BlokadaDanychPlacowych), DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                this.AddDictionaryValue(localDictionary, "CDN_BlokadaDanychPlacowych", Convert.ToBoolean(_login.OperatorParam.BlokadaDanychPlacowych), DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                this.AddDictionaryValue(localDictionary, "CDN_BlokadaTylkoWynagrodzen", Convert.ToBoolean(_login.OperatorParam.BlokadaTylkoWynagrodzen), DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
            }

            // CIV
            localDictionary.Add("CIV", new DynamicVariable("CIV", _login.Application.CIV != 0, DynamicVariableValueType.Boolean, DynamicVariableValueRange.Global));

            // The CIV entry is true whenever the application's CIV value is non-zero and is added
            // outside the firm check, so it is present in every result.
            return localDictionary;
        }

        /// <summary>
        /// Stores val unchanged, keyed by dynVarName in upper case; a key already present makes
        /// Dictionary.Add throw.
        /// </summary>
        private void AddDictionaryValue(IDictionary<string, DynamicVariable> localDictionary,  [Localizable(false)]string dynVarName, object val, DynamicVariableValueType valueType, DynamicVariableValueRange valueRange)
        {
            localDictionary.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, val, valueType, valueRange));
        }

        /// <summary>
        /// Same as the overload above, except the value is read from configuration setting cnfName
        /// through dyn.
        /// </summary>
        private void AddDictionaryValue(IDictionary<string, DynamicVariable> localDictionary, [Localizable(false)]string dynVarName, [Localizable(false)]string cnfName, DynamicVariableValueType valueType, DynamicVariableValueRange valueRange, DynamicExpression dyn)
        {
            localDictionary.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, dyn.PobierzZmKonfig(cnfName), valueType, valueRange));
        }

        private string LocalAppTitleValue
        {
            get
            {
                var sqlBd = LocalAppName;
                string currentAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                sqlBd += ", v. " + currentAssemblyVersion;
                if (_login.Application.CIV == 0)
                {
                    if (_login.Application.HASPKeyState == 0)
                    {
                        string nrKlucza = _login.Application.HASPKeyNumberEx;
                        // Convert.ToInt64 needs the key number as numeric text; a non-numeric
                        // string throws FormatException, which surfaces through
                        // GlobalDynamicVariables.
                        if (Convert.ToInt64(nrKlucza) != 0)
                            sqlBd += ", nr klucza " + nrKlucza;
                        else sqlBd += ", wersja promocyjna";
                    }
                    else sqlBd += ", wersja DEMO";
                }

                return sqlBd;
            }
        }
        
        /// <summary>
        /// Takes the first AssemblyProductAttribute of the executing assembly and falls back to an
        /// empty string when none is declared.
        /// </summary>
        private string LocalAppName
        {
            get
            {
                var attr = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attr.Length > 0)
                {
                    return ((AssemblyProductAttribute)attr[0]).Product;
                }
                return "";
            }
        }

        /// <summary>
        /// Each access runs GetGlobalDynamicVariables again, so a caller needing the values more
        /// than once should keep the returned dictionary.
        /// </summary>
        public Dictionary<string, DynamicVariable> GlobalDynamicVariables
        {
            get { return GetGlobalDynamicVariables(); }
        }

    }

}
