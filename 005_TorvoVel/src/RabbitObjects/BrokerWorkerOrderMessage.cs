/*
 * Adds one order payload to the broker worker message fields; Order stays null until it is
 * assigned.
 */
namespace TorvoVel.RabbitObjects;

public class BrokerWorkerOrderMessage : BrokerWorkerMessage
{
    public RabbitOrder Order { get; set; }
}
