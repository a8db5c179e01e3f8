namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    /// <summary>
    /// The agent's answer to a contractor verification of a KSeF document (IAiAgentService,
    /// IAiAgentClient); nothing in the program reads its content yet.
    /// </summary>
    public class VerifyContractorResponseDto
    {
    }
}
