using Optima.Common;
using Optima.Common.Logic;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The process-wide session context: its module services are made once per context, and Logout signs the operator
    /// out and drops the login data and the data context (the licences of the operator go with them).
    /// </summary>
    public class SessionContextTests
    {
        [Fact]
        public void LogoutSignsOutAndDropsTheLoginAndTheDataContext()
        {
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Module.Faktury);
            Assert.Same(OptimaContext.Instance, context);
            Assert.Same(context.Slowniki, context.Slowniki);
            Assert.True(context.OptimaAccess.IsLoggedIn);

            context.Logout();

            Assert.False(context.OptimaAccess.IsLoggedIn);
            Assert.Null(context.LoginData);
            Assert.Null(context.Data);
        }
    }
}
