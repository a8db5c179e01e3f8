using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Logic;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using Xunit;

namespace Optima.Tests012.Dynamic
{
    /// <summary>
    /// The dynamic language's expression handler (internal, reached through its contract) reads the E... variables
    /// of the signed-in operator's company: the party of the printed document by its type and id.
    /// </summary>
    public class DynamicExpressionHandlerTests
    {
        [Fact]
        public void PartyCodeComesFromTheCompanyDatabase()
        {
            LoginServiceTests.Execute(
                "CREATE TABLE IF NOT EXISTS CDN.PodmiotyView (Pod_PodmiotTyp integer, Pod_PodID integer, Pod_Kod varchar(20));" +
                "DELETE FROM CDN.PodmiotyView;" +
                "INSERT INTO CDN.PodmiotyView VALUES (1, 5, 'ALFA'), (2, 5, 'BETA')");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            LoginServiceTests.UseTestServerCredential(context);

            var type = typeof(OptimaContext).Assembly.GetType("DynamicExpressions.DynamicExpressionHandler", true);
            var handler = (IDynamicExpressionHandler)Activator.CreateInstance(type, true);
            var variables = new Dictionary<string, DynamicVariable>
            {
                { "EPODMIOTTYP", new DynamicVariable("EPODMIOTTYP", 2, DynamicVariableValueType.IntegerNumber) },
                { "EPODMIOTID", new DynamicVariable("EPODMIOTID", 5, DynamicVariableValueType.IntegerNumber) },
            };

            Assert.Equal("BETA", handler.GetDynamicVariableValue("ePodmiotKod", variables));
            // Without a party type there is no party: empty, as for a name the handler does not know.
            variables.Remove("EPODMIOTTYP");
            Assert.Equal(string.Empty, handler.GetDynamicVariableValue("EPODMIOTKOD", variables));
            Assert.Equal(string.Empty, handler.GetDynamicVariableValue("ENIEZNANA", variables));
        }
    }
}
