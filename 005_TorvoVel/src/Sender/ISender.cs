/*
 * Empty interface for senders; implementing it requires no members at all.
 */
namespace TorvoVel.Sender
{
    public interface ISender
    {
    }
}
