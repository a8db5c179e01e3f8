/*
 * An empty formatted result type that the KSeF UPO command fills.
 */
using AiAssistantParameters;

namespace Ksef.Commands.Support
{
    internal class CommandContext : FormattedCommandResult
    {
    }
}
