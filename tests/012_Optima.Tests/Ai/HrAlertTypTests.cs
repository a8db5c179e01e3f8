using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.AiAgent.Operations.HrAlerts;
using Xunit;

namespace Optima.Tests012.Ai
{
    /// <summary>
    /// The HR alerts agent's kinds: a contract kind goes to the contract agent, and a level the model
    /// returns is moved to the nearest level the kind allows (ties to the higher one).
    /// </summary>
    public class HrAlertTypTests
    {
        [Fact]
        public void ContractKindGoesToTheContractAgentAndLevelsSnapToTheAllowedOnes()
        {
            Assert.Equal(KnownAiAgent.HrContractAlerts, HrAlertTyp.KoniecUmowyCywilnoprawnej.Agent());
            Assert.Equal(3, HrAlertTyp.LimitTrzydziestokrotnosci.NajblizszyPoziom(2));
            Assert.Equal(2, HrAlertTyp.WiekEmerytalny.NajblizszyPoziom(3));
        }
    }
}
