using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Optima.Common;
using Xunit;

namespace Optima.Tests012.Ai
{
    /// <summary>
    /// The AI assistant's HR commands (AddAllowance and its kin) check the HR insert procedures and
    /// stop before opening a session when a required argument is missing.
    /// </summary>
    public class AiHrCommandTests
    {
        private static readonly Assembly Logic = Assembly.Load("Optima.Common.Logic");

        [Fact]
        public void AddAllowanceWithoutTheAllowanceNameReportsTheFailureText()
        {
            var command = Activator.CreateInstance(Logic.GetType("AddAllowance.AddAllowanceCommand", true), true);

            var procedures = (IEnumerable)command.GetType().GetMethod("ProcedureIds").Invoke(command, null);
            Assert.Equal(new[] { ProcedureId.HumanResourceWorkerAllowanceInsert }, procedures.Cast<ProcedureId>());

            var arguments = new Dictionary<string, object> { { "pracownik_akronim", "KOWALSKI" }, { "data", "2024-03-01" } };
            var result = command.GetType().GetMethod("Execute").Invoke(command, new object[] { arguments, "Dodano (0)", "Nie dodano dodatku" });

            Assert.False((bool)result.GetType().GetMethod("IsEnabled", Type.EmptyTypes).Invoke(result, null));
            Assert.Equal("Nie dodano dodatku", result.GetType().GetMethod("Validate").Invoke(result, null));
        }
    }
}
