using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.AiAgent;
using Xunit;

namespace Optima.Tests012.Ai
{
    /// <summary>
    /// The AI agents' services give the banner its state service; a banner that points at no agent
    /// is hidden before any agent, access or terms check runs.
    /// </summary>
    public class AiAgentBannerStateTests
    {
        [Fact]
        public async Task BannerWithNoAgentIsHidden()
        {
            using (var provider = new ServiceCollection().AddAiAgentServices().BuildServiceProvider())
            {
                var service = provider.GetRequiredService<AiAgentBannerStateService>();
                Assert.Equal(AiAgentBannerState.Hidden, await service.ComputeAsync(new KnownAiAgent[0], true));
            }
        }
    }
}
