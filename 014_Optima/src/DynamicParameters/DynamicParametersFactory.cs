/*
 * Builds a dictionary of dynamic variables from the current login. The variables cover the system
 * currency, the application name and description, operator and workstation identifiers, server and
 * database, configuration values and operator flags. CreateDynamicVariables creates the
 * dictionary, and AddUniversalVariables fills it through AddVariable and AddConfigVariable. Those
 * helpers key each entry by the upper-cased name, while the DynamicVariable keeps the name as
 * written. One DynamicExpression built from the login supplies the currency symbol and every
 * configuration value. The configuration and operator-flag variables are added only when
 * login.Firm is set.
 */
using Optima.Common.Logic.DynamicParametersLanguage;
using System;
using System.Collections.Generic;
using CDNBase;
using Optima.Common.View.WinForms.Properties;
using Optima.ERP;
using System.Reflection;

namespace DynamicParameters
{
    internal class DynamicParametersFactory
    {
        /// <summary>
        /// Returns a new dictionary on each call. Its keys are upper-case names, so callers must
        /// upper-case a name before looking it up.
        /// </summary>
        public Dictionary<string, DynamicVariable> CreateDynamicVariables(ILogin login)
        {
            var dynVarsDictionary = new Dictionary<string, DynamicVariable>();
            #region dodawanie zmiennych dynamicznych uniwersalnych
            this.AddUniversalVariables(login, dynVarsDictionary);
            #endregion
            return dynVarsDictionary;
        }

        /// <summary>
        /// Every entry goes in through IDictionary.Add, which throws ArgumentException on a
        /// repeated key, so each name here must stay unique after upper-casing.
        /// </summary>
        private void AddUniversalVariables(ILogin login, IDictionary<string, DynamicVariable> variables)
        {
            var dynamicExpression = new DynamicExpression(login);
            
            AddVariable(variables, "CDN_WalutaSys", dynamicExpression.SystemCurrencySymbol, DynamicVariableValueType.String, DynamicVariableValueRange.ParamsOnly);

            AddVariable(variables, "CDN_Aplikacja", this.GetApplicationDescription(login), DynamicVariableValueType.String, DynamicVariableValueRange.ArgumentsAndParams);
            AddVariable(variables, "CDN_AplikacjaNazwa", this.GetApplicationName(), DynamicVariableValueType.String, DynamicVariableValueRange.ArgumentsAndParams);

            // The operator ID also fills OperatorGidNumer, StanowiskoID and StanowiskoGidNumer, so
            // all four numeric identifiers carry the same value.
            int operQualifierValue = login.OperatorID;
            //Dodanie zmiennych związanych z operatorem
            AddVariable(variables, "OperatorID", operQualifierValue, DynamicVariableValueType.Numeric,
                DynamicVariableValueRange.AtPreparation);
            AddVariable(variables, "CDN_OperatorID", operQualifierValue, DynamicVariableValueType.Numeric,
                DynamicVariableValueRange.AtPreparation);
            // Casts login.OperatorParam to IParametryOperatora, which throws InvalidCastException
            // if the object does not implement that interface; the lock flags below rely on the
            // same cast.
            AddVariable(variables, "OperatorKod", ((IParametryOperatora)login.OperatorParam).Akronim, DynamicVariableValueType.String,
                DynamicVariableValueRange.AtPreparation);
            AddVariable(variables, "OperatorGidNumer", operQualifierValue, DynamicVariableValueType.Numeric, DynamicVariableValueRange.AtPreparation);

            //Rzeczywiste dane dot. stanowiska pracy
            AddVariable(variables, "StanowiskoID", operQualifierValue, DynamicVariableValueType.Numeric, DynamicVariableValueRange.AtPreparation);
            // StanowiskoKod is always the fixed string "-N/A-" and is not read from the login.
            AddVariable(variables, "StanowiskoKod", "-N/A-", DynamicVariableValueType.String, DynamicVariableValueRange.AtPreparation);
            AddVariable(variables, "StanowiskoGidNumer", operQualifierValue, DynamicVariableValueType.Numeric, DynamicVariableValueRange.AtPreparation);

            string modules = string.Empty;
            AddVariable(variables, "Moduly", modules, DynamicVariableValueType.String, DynamicVariableValueRange.AtPreparation);

            // Without a firm, CDN_Serwer and CDN_Baza are still added, holding empty strings, so
            // both keys always exist.
            if (login.Firm != null)
                AddVariable(variables, "CDN_Serwer", login.Firm.Server, DynamicVariableValueType.String, DynamicVariableValueRange.ConnectionDependedValue);
            else
                AddVariable(variables, "CDN_Serwer", "", DynamicVariableValueType.String, DynamicVariableValueRange.ConnectionDependedValue);

            if (login.Firm != null)
                AddVariable(variables, "CDN_Baza", login.Firm.Database, DynamicVariableValueType.String, DynamicVariableValueRange.ConnectionDependedValue);
            else
                AddVariable(variables, "CDN_Baza", "", DynamicVariableValueType.String, DynamicVariableValueRange.ConnectionDependedValue);

            #region Dodanie zmiennych konfiguracyjnych
            // Without a firm, none of the variables in this block are added, so lookups of these
            // names find no key.
            if (login.Firm != null)
            {
                AddConfigVariable(variables, "RodzajKsiegowosci", "RodzajKsiegowosci",
                    DynamicVariableValueType.Numeric,
                    DynamicVariableValueRange.ConfigurationDependedValue, dynamicExpression);
                AddConfigVariable(variables, "OObId", "BiezOkresObr",
                    DynamicVariableValueType.Numeric,
                    DynamicVariableValueRange.ConfigurationDependedValue, dynamicExpression);

                // KontaWalutowe is true when the configuration value's string form is non-empty.
                // Unlike the AddConfigVariable calls, this key name is upper-cased before the
                // lookup.
                bool isCurrencyAccountsUsed = dynamicExpression.PobierzZmKonfig("ObslugaKontWal".ToUpper())
                    .ToString() != string.Empty;
                AddVariable(variables, "KontaWalutowe", isCurrencyAccountsUsed, DynamicVariableValueType.Boolean, DynamicVariableValueRange.ConfigurationDependedValue);

                AddConfigVariable(variables, "TypStronKsiegowych", "TypStronKsiegowych",
                       DynamicVariableValueType.Numeric,
                       DynamicVariableValueRange.ConfigurationDependedValue, dynamicExpression);

                // Each lock flag is stored under two names: CDN_BlokadaPlac and BlokRozlPrac both
                // come from BlokadaPlac, and BlokDanychPlac and CDN_BlokadaDanychPlacowych both
                // come from BlokadaDanychPlacowych.
                AddVariable(variables, "CDN_BlokadaPlac", Convert.ToBoolean(((IParametryOperatora)login.OperatorParam).BlokadaPlac), DynamicVariableValueType.Boolean, DynamicVariableValueRange.CreatorDependedValue);
                AddVariable(variables, "BlokRozlPrac", Convert.ToBoolean(((IParametryOperatora)login.OperatorParam).BlokadaPlac), DynamicVariableValueType.Boolean, DynamicVariableValueRange.CreatorDependedValue);
                AddVariable(variables, "BlokDanychPlac", Convert.ToBoolean(((IParametryOperatora)login.OperatorParam).BlokadaDanychPlacowych), DynamicVariableValueType.Boolean, DynamicVariableValueRange.CreatorDependedValue);
                AddVariable(variables, "CDN_BlokadaDanychPlacowych", Convert.ToBoolean(((IParametryOperatora)login.OperatorParam).BlokadaDanychPlacowych), DynamicVariableValueType.Boolean, DynamicVariableValueRange.CreatorDependedValue);
                AddVariable(variables, "CDN_BlokadaTylkoWynagrodzen", Convert.ToBoolean(((IParametryOperatora)login.OperatorParam).BlokadaTylkoWynagrodzen), DynamicVariableValueType.Boolean, DynamicVariableValueRange.CreatorDependedValue);
            }
            #endregion
            
            #region Dodanie zmiennych parametrzych Centrum Wiedzy
            // Added through variables.Add directly, without ToUpper, which still matches the other
            // keys because "CIV" is already upper-case. The value is true when the application's
            // CIV is nonzero.
            variables.Add("CIV", new DynamicVariable("CIV", ((IApplication)login.Application).CIV != 0, DynamicVariableValueType.Boolean,
                DynamicVariableValueRange.ParamsOnly));
            #endregion
        }

        /// <summary>
        /// Stores the variable under dynVarName.ToUpper(), which uses the current culture, while
        /// the DynamicVariable keeps the original casing.
        /// </summary>
        void AddVariable(
            IDictionary<string, DynamicVariable> variables,
           [System.ComponentModel.Localizable(false)]string dynVarName,
            object value,
            DynamicVariableValueType valueType,
            DynamicVariableValueRange valueRange)
        {
            variables.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, value, valueType, valueRange));
        }

        /// <summary>
        /// Reads the configuration value named cnfName through PobierzZmKonfig when the dictionary
        /// is built, then stores it the way AddVariable does. For example, OObId is filled from
        /// BiezOkresObr.
        /// </summary>
        void AddConfigVariable(
            IDictionary<string, DynamicVariable> variables,
           [System.ComponentModel.Localizable(false)]string dynVarName,
           [System.ComponentModel.Localizable(false)]string cnfName,
            DynamicVariableValueType valueType,
            DynamicVariableValueRange valueRange,
            DynamicExpression expression)
        {
            variables.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, expression.PobierzZmKonfig(cnfName), valueType, valueRange));
        }

        private string GetApplicationDescription(ILogin login)
        {
            string retVal = this.GetApplicationName();
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            retVal = retVal + ", v. " + version;
            if (((IApplication)login.Application).CIV == 0)
            {
                if (((IApplication)login.Application).HASPKeyState == 0)
                {
                    string hasp = ((IApplication)login.Application).HASPKeyNumberEx;
                    // Convert.ToInt64 turns a null string into 0 but throws FormatException for
                    // non-numeric text.
                    if (Convert.ToInt64(hasp) != 0L)
                    {
                        retVal = retVal + ", " + Wydruki_Resources.nr_klucza + " " + hasp;
                    }
                    else
                    {
                        retVal = retVal + ", " + Wydruki_Resources.wersja_promocyjna;
                    }
                }
                else
                {
                    retVal = retVal + ", " + Wydruki_Resources.wersja_DEMO;
                }
            }
            return retVal;
        }

        private string GetApplicationName()
        {
            return ErpResources.ErpName;
        }
    }
}
