/*
 * Heartbeat reply; RestExecutor.TestConnection returns its IsAlive value.
 */
namespace RestApiClient.Communication.Response
{
    public class ConnectionTestResponse
    {
        public bool IsAlive { get; set; }
    }
}
