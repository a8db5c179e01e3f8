/*
 * Recalculates one employee's absence limits for a year on request from the assistant, passing the
 * work to PayrollEmployeeService inside a fresh session. The command's enabled state is the
 * service's boolean result. The employee acronym and year are stored in
 * RecalcAbsenceLimitCommandParams either way, so its success and failure messages can both name
 * them.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CDNBase;
using CommandAttributes;
using AbsenceLimitResults;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;

namespace RecalcAbsenceLimit
{
    [AiAssistantCommand(AiAssistantCommandType.RecalcAbsenceLimit)]
    [DoNotPrune]
    [DoNotPruneType]
    internal class RecalcAbsenceLimitCommand : LicensedCommandBase<RecalcAbsenceLimitCommandParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.KadryPrzeliczenieLimituNieobecnosci };
        public override IReadOnlyCollection<License> Licenses() => new[] { License.Common, License.CommonHr };

        private static bool IsParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, RecalcAbsenceLimitCommandParams response)
        {
            // Each missing or null parameter disables the response before any service or session
            // is created.
            if (!IsParam(parameters, "pracownik_akronim"))
            {
                response.IsEnabled(false);
                return;
            }

            if (!IsParam(parameters, "rok"))
            {
                response.IsEnabled(false);
                return;
            }

            string akronim = parameters["pracownik_akronim"].ToString();
            // Convert.ToInt32 throws on text that is not a whole number, such as "abc", rather
            // than disabling the response.
            int rok = Convert.ToInt32(parameters["rok"]);

            var kadryProvider = new PayrollEmployeeService(Context);

            using (var sessionClass = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                response.IsEnabled(kadryProvider.RecalculateLeaveLimits(sessionClass, akronim, rok));
                response.SetEmployeeAcronym(akronim);
                // Kept as a string because the result class holds the year as text.
                response.Rok = rok.ToString();
            }
        }
    }
}

namespace AbsenceLimitResults
{
    internal class RecalcAbsenceLimitCommandParams : FormattedCommandResult
    {
        private string pracownikAkronim;
        private string rok;

        public string GetEmployeeAcronym()
        {
            return pracownikAkronim;
        }

        public void SetEmployeeAcronym(string value)
        {
            pracownikAkronim = value;
        }

        public string Rok { get => rok; set => rok = value; }

        #region FormattedCommandResult override

        /// <summary>
        /// Success and failure supply the same two values in the same order.
        /// </summary>
        protected override object[] SuccessArguments() => new object[]
        {
            GetEmployeeAcronym(),
            Rok
        };

        protected override object[] FailureArguments() => new object[]
        {
            GetEmployeeAcronym(),
            Rok
        };

        #endregion
    }
}
