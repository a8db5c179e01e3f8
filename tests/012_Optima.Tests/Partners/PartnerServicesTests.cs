using Optima.Common.Logic.IBard24.Backup;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The iBard24 backup agent's connector: with no agent running on this machine, the probe of the local agent's
    /// address answers "not reachable" (the backup screens then offer to install or start it).
    /// </summary>
    public class PartnerServicesTests
    {
        [Fact]
        public void LocalBackupAgentThatDoesNotRunIsNotReachable()
        {
            Assert.False(new OpIBard24Connector().TestConnection(OpIBard24Connector.LocalApiAddress));
        }
    }
}
