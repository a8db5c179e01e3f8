/*
 * Records remote work for one employee on one day and reports the outcome. ExecuteCore requires
 * non-null "pracownik_akronim" and "data" values, parses the date, and calls
 * PayrollEmployeeService.SetWorkTimeZone with the acronym and date over a new Optima session. The
 * acronym and the short-form date are then stored in RemoteWorkParameters, which passes them to
 * both its success and failure arguments.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using RemoteWorkModels;

namespace RemoteWorkCommands
{
    /// <summary>
    /// Command registering remote work for a given day and employee.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddRemoteWork)]
    internal class RemoteWorkCommand : LicensedCommandBase<RemoteWorkParameters>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() =>
            new List<ProcedureId>
            {
                (ProcedureId)24001,
            };

        public override IReadOnlyCollection<License> Licenses() =>
            new List<License>
            {
                License.OptymaKPE,
                License.OptymaRCP,
            };

        /// <summary>
        /// An empty string passes this check, because only presence and null are tested.
        /// </summary>
        private static bool DoesKeyExistsInAndValueIsNotNull(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, RemoteWorkParameters output)
        {
            // Each missing input disables the command and returns before any conversion or
            // session.
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "pracownik_akronim"))
            {
                output.IsEnabled(false);
                return;
            }

            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "data"))
            {
                output.IsEnabled(false);
                return;
            }

            string employeeAcronym = parameters["pracownik_akronim"].ToString();
            // The value is turned into text first, so both DateTime values and date strings go
            // through the same parse. Text that the current culture cannot read throws a
            // FormatException.
            DateTime date = Convert.ToDateTime(parameters["data"].ToString());

            var commandManager = new PayrollEmployeeService(Context);

            // The session exists only for the service call and the result updates, and it is
            // disposed when the block ends.
            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                output.IsEnabled(commandManager.SetWorkTimeZone(connection, employeeAcronym, date));
                output.SetEmployeeAcronym(employeeAcronym);
                output.Data = date.ToShortDateString();
            }
        }
    }
}

namespace RemoteWorkModels
{
    internal class RemoteWorkParameters : FormattedCommandResult
    {
        private string employeeAcronym;

        public string GetEmployeeAcronym()
        {
            return employeeAcronym;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeAcronym = value;
        }

        public string Data { get; set; }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetEmployeeAcronym(), Data };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetEmployeeAcronym(), Data };
        }
    }
}
