/*
 * Builds a dictionary of dynamic variables describing the current login session: currency,
 * application text, operator, workstation, server and database, plus accounting settings and
 * payroll lock flags when a firm is open. BuildVariables creates the dictionary and FillVariables
 * fills it through AddVariable and AddConfigVariable, which key each entry by its upper-cased
 * name. A single DynamicExpression built from the login supplies the currency symbol and all
 * configuration reads. GetApplicationName composes the application text from the program name,
 * assembly version and key state.
 */
namespace SessionVariables {
    using System;
    using System.Collections.Generic;
    using Optima.Common.Logic;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using ERP = Optima.ERP;
    using System.ComponentModel;
    using CDNBase;
    using Optima.Common.View.WinForms.Properties;

    internal class SessionVariableBuilder {
        /// <summary>
        /// A fresh dictionary is built on every call, so callers never share or see entries from
        /// earlier calls.
        /// </summary>
        public Dictionary<string, DynamicVariable> BuildVariables(ILogin login) {
            var variables = new Dictionary<string, DynamicVariable>();

            FillVariables(login, variables);

            return variables;
        }

        private void FillVariables(ILogin login, IDictionary<string, DynamicVariable> variables) {
            string aplName;
            int operatorId;

            // This one instance serves the currency symbol and every PobierzZmKonfig lookup below.
            var dynExpr = new DynamicExpression(login);

            /* Dynamic parameters: CDN_WalutaSys, CDN_Aplikacja, CDN_AplikacjaNazwa */
            AddVariable(variables, "CDN_WalutaSys", dynExpr.SystemCurrencySymbol, DynamicVariableValueType.String, DynamicVariableValueRange.Global);
            aplName = GetApplicationName(login);
            AddVariable(variables, "CDN_Aplikacja", aplName, DynamicVariableValueType.String, DynamicVariableValueRange.Local);
            AddVariable(variables, "CDN_AplikacjaNazwa", GetProgramName(), DynamicVariableValueType.String, DynamicVariableValueRange.Local);

            /* Dynamic parameters: OperatorID, OperatorKod, OperatorGidNumer */
            operatorId = login.OperatorID;
            // The operator id is read once and reused for OperatorID, CDN_OperatorID,
            // OperatorGidNumer and both workstation id variables, so all five hold the same
            // number.
            AddVariable(variables, "OperatorID", operatorId, DynamicVariableValueType.Int, DynamicVariableValueRange.LocalNotProcessed);
            AddVariable(variables, "CDN_OperatorID", operatorId, DynamicVariableValueType.Int, DynamicVariableValueRange.LocalNotProcessed);
            AddVariable(variables, "OperatorKod", login.OperatorParam.Akronim, DynamicVariableValueType.String, DynamicVariableValueRange.LocalNotProcessed);
            AddVariable(variables, "OperatorGidNumer", operatorId, DynamicVariableValueType.Int, DynamicVariableValueRange.LocalNotProcessed);

            /* Dynamic parameters: StanowiskoID, StanowiskoKod, StanowiskoGidNumer */
            AddVariable(variables, "StanowiskoID", operatorId, DynamicVariableValueType.Int, DynamicVariableValueRange.LocalNotProcessed);
            // The workstation code is always the fixed text "-N/A-" rather than a value taken from
            // the login.
            AddVariable(variables, "StanowiskoKod", "-N/A-", DynamicVariableValueType.String, DynamicVariableValueRange.LocalNotProcessed);
            AddVariable(variables, "StanowiskoGidNumer", operatorId, DynamicVariableValueType.Int, DynamicVariableValueRange.LocalNotProcessed);

            // Moduly is always registered, with an empty string as its value.
            string modulesNames = string.Empty;
            AddVariable(variables, "Moduly", modulesNames, DynamicVariableValueType.String, DynamicVariableValueRange.LocalNotProcessed);

            /* Dynamic parameters: Server and Database */
            AddVariable(variables, "CDN_Serwer", login.Firm != null ? login.Firm.Server : "", DynamicVariableValueType.String, DynamicVariableValueRange.ProcessedLocallyAndRemote);
            // Without a firm, both CDN_Serwer and CDN_Baza still exist but hold empty strings, so
            // expressions referring to them still find the names.
            if (login.Firm != null) AddVariable(variables, "CDN_Baza", login.Firm.Database, DynamicVariableValueType.String, DynamicVariableValueRange.ProcessedLocallyAndRemote);
            else AddVariable(variables, "CDN_Baza", "", DynamicVariableValueType.String, DynamicVariableValueRange.ProcessedLocallyAndRemote);


            /* Dynamic parameters RodzajKsiegowosc, OObId, KontaWalutowe, TypStronKsiegowych */

            if (login.Firm != null) {
                AddConfigVariable(variables, "RodzajKsiegowosci", "RodzajKsiegowosci", DynamicVariableValueType.Int, DynamicVariableValueRange.ProcessedRemote, dynExpr);
                AddConfigVariable(variables, "OObId", "BiezOkresObr", DynamicVariableValueType.Int, DynamicVariableValueRange.ProcessedRemote, dynExpr);

                bool konfo;
                // KontaWalutowe becomes true only when the configuration value converts to an
                // empty string; any non-empty text gives false.
                if (dynExpr.PobierzZmKonfig("ObslugaKontWal".ToUpper()).ToString() == string.Empty) { konfo = true; } else { konfo = false; }
                AddVariable(variables, "KontaWalutowe", konfo, DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemote);
                AddConfigVariable(variables, "TypStronKsiegowych", "TypStronKsiegowych", DynamicVariableValueType.Int, DynamicVariableValueRange.ProcessedRemote, dynExpr);


                // BlokadaPlac feeds both CDN_BlokadaPlac and BlokRozlPrac, and
                // BlokadaDanychPlacowych likewise feeds two names, so each pair always agrees.
                AddVariable(variables, "CDN_BlokadaPlac", (bool)Convert.ToBoolean(login.OperatorParam.BlokadaPlac), DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemoteAlways);
                AddVariable(variables, "BlokRozlPrac", (bool)Convert.ToBoolean(login.OperatorParam.BlokadaPlac), DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemoteAlways);
                AddVariable(variables, "BlokDanychPlac", (bool)Convert.ToBoolean(login.OperatorParam.BlokadaDanychPlacowych), DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemoteAlways);
                AddVariable(variables, "CDN_BlokadaDanychPlacowych", (bool)Convert.ToBoolean(login.OperatorParam.BlokadaDanychPlacowych), DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemoteAlways);
                AddVariable(variables, "CDN_BlokadaTylkoWynagrodzen", (bool)Convert.ToBoolean(login.OperatorParam.BlokadaTylkoWynagrodzen), DynamicVariableValueType.Bool, DynamicVariableValueRange.ProcessedRemoteAlways);


            }

            // This entry bypasses AddVariable, but its key "CIV" is already upper case, so lookups
            // match the other entries. It is true for any non-zero CIV value.
            variables.Add("CIV", new DynamicVariable("CIV", login.Application.CIV != 0, DynamicVariableValueType.Bool, DynamicVariableValueRange.Global));


        }
        private void AddVariable(IDictionary<string, DynamicVariable> variables, [Localizable(false)] string dynVarName, object val, DynamicVariableValueType type, DynamicVariableValueRange range) {
            // The key is upper-cased while the variable keeps the given casing. Dictionary.Add
            // throws on a repeated key, so two names that differ only in case cannot both be
            // added.
            variables.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, val, type, range));
        }

        private void AddConfigVariable(IDictionary<string, DynamicVariable> variables, [Localizable(false)] string dynVarName, [Localizable(false)] string cnfName, DynamicVariableValueType type, DynamicVariableValueRange range, DynamicExpression dynExpr) {
            // The stored value is whatever PobierzZmKonfig returns for cnfName, with no conversion
            // to the declared type.
            variables.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, dynExpr.PobierzZmKonfig(cnfName), type, range));
        }

        private string GetApplicationName(ILogin login) {
            string applicationName = GetProgramName();

            string sv = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            applicationName = applicationName + ", v. " + sv;

            // Key details are appended only when CIV is zero; otherwise the text stays "name, v.
            // version".
            if (login.Application.CIV == 0) {
                if (login.Application.HASPKeyState == 0) {
                    string keyNumber = login.Application.HASPKeyNumberEx;
                    if (Convert.ToInt64(keyNumber) != 0) applicationName = applicationName + ", " + Wydruki_Resources.nr_klucza + " " + keyNumber;
                    else applicationName = applicationName + ", " + Wydruki_Resources.wersja_promocyjna;
                }
                else {
                    applicationName = applicationName + ", " + Wydruki_Resources.wersja_DEMO;
                }
            }

            return applicationName;
        }
        private string GetProgramName() {
            // Both the CDN_AplikacjaNazwa variable and the start of the application text use this
            // resource value.
            return ERP.ErpResources.ErpName;
        }

    }
}
