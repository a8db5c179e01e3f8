/*
 * Checks how StartupParameters reads the argument array into login and start-up settings. Each
 * test builds one instance from a string array and then reads its properties. The cases cover
 * switches written with /, - or --, values given as the next token or after =, quoted values, an
 * unknown procedure name and the login-window flag.
 */
using Optima.Common;
using Optima.Common.View.MainViewInterfaces;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The program's command line (operator, password, company, key server, procedure to open), as the start reads it
    /// before the login window.
    /// </summary>
    public class StartupParametersTests
    {
        [Fact]
        public void CommandLineGivesTheLoginAndTheProcedure()
        {
            // Values come either as the next token (/u ADMIN) or after = in the same token
            // (--f=Firma Demo). The key server value keeps its inner :: as given.
            var parameters = new StartupParameters(new[] { "/u", "ADMIN", "/h", "tajne", "--f=Firma Demo", "-k=serwer::123", "-procid=FaLista" });

            Assert.Equal("ADMIN", parameters.User);
            Assert.Equal("tajne", parameters.Password);
            Assert.Equal("Firma Demo", parameters.Company);
            Assert.Equal("serwer::123", parameters.HaspServer);
            Assert.Equal(new[] { ProcedureId.FaLista }, parameters.ProcedureIds);
            Assert.True(parameters.CanTrySilentLogin);
            Assert.True(parameters.TryShowProcedure);
        }

        [Fact]
        public void QuotesAroundAValueAreNotPartOfIt()
        {
            var parameters = new StartupParameters(new[] { "-f='Firma Demo'", "/u", "\"ADMIN\"" });

            Assert.Equal("Firma Demo", parameters.Company);
            Assert.Equal("ADMIN", parameters.User);
        }

        [Fact]
        public void UnknownProcedureIsIgnoredAndLoginWindowFlagStopsSilentLogin()
        {
            // The unmatched procedure name leaves ProcedureIds empty rather than failing. -LS=true
            // asks for the login window, which the test expects to keep auto login possible but to
            // rule out a silent one.
            var parameters = new StartupParameters(new[] { "/u", "ADMIN", "/f", "Firma", "/procid", "NieMaTakiej", "-LS=true" });

            Assert.Empty(parameters.ProcedureIds);
            Assert.False(parameters.TryShowProcedure);
            Assert.True(parameters.ShowLogin);
            Assert.True(parameters.CanTryAutoLogin);
            Assert.False(parameters.CanTrySilentLogin);
        }
    }
}
