/*
 * Implements the assistant command that assigns a named attribute to an employee, and the result
 * carrying the employee and attribute name. ExecuteCore needs pracownik_akronim and atrybut_nazwa,
 * each present and non-null, and disables the result on the first one missing; no date is
 * involved, so no conversion can fail here. With both values it opens a session, calls
 * AssignEmployeeAttribute, passes its boolean outcome to IsEnabled and records both names on the
 * result. The command declares the same allowance insert procedure id and the same two licenses as
 * the allowance command.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System.Collections.Generic;
using Optima.Common;

namespace AddAttribute
{
    [AiAssistantCommand(AiAssistantCommandType.AddAttribute)]
    class AddAttributeCommand : LicensedCommandBase<AddAttributeData.AddAttributeResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { Optima.Common.ProcedureIds.Shortcuts.HumanResource.WorkerAllowance_Insert };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { License.PayrollHumanResources, License.PayrollHumanResourcesTeam };
        }

        private static bool HasArgument(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddAttributeData.AddAttributeResult result)
        {
            if (!HasArgument(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false); return;
            }

            if (!HasArgument(parameters, "atrybut_nazwa"))
            {
                result.IsEnabled(false); return;
            }

            var attributeName = parameters["atrybut_nazwa"].ToString();
            var employee = parameters["pracownik_akronim"].ToString();

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The service call's outcome alone decides IsEnabled; the names are stored
                // afterward either way.
                result.IsEnabled(service.AssignEmployeeAttribute(session, employee, attributeName));
                result.SetEmployee(employee);
                result.SetAttributeName(attributeName);
            }
        }
    }
}

namespace AddAttributeData
{
    class AddAttributeResult : FormattedCommandResult
    {
        private string employee;
        private string attributeName;
        public string GetEmployee() { return employee; }
        public void SetEmployee(string value) { employee = value; }
        public string GetAttributeName() { return attributeName; }
        public void SetAttributeName(string value) { attributeName = value; }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetAttributeName(), GetEmployee() };
        }

        protected override object[] FailureArguments()
        {
            // Employee comes first here but last in SuccessArguments, so the two orders must be
            // kept apart when editing.
            return new object[] { GetEmployee(), GetAttributeName() };
        }
    }
}
