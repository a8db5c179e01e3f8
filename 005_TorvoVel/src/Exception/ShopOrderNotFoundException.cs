/*
 * Signals that a shop order was not found and carries only a message.
 */
using System.ComponentModel.DataAnnotations;

namespace TorvoVel.Exception
{
    public class ShopOrderNotFoundException : WelbelioException
    {
        public ShopOrderNotFoundException(string message) : base(message)
        { }
    }
}
