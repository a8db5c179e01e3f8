/*
 * Detailed stage codes with explicit values 0 to 6, where None, the default, is 0.
 */
namespace RestApiClient.Communication.Response
{
    public enum DetailedStatus
    {
        None = 0,
        Analyzing = 1,
        ConnectingToSQLServer = 2,
        MakingDump = 3,
        Compresion = 4,
        WaitingForTransfer = 5,
        Transfering = 6
    }
}
