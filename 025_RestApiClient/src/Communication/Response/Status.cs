/*
 * Two states stored as char codes: Active is 'A', numerically 65.
 */
namespace RestApiClient.Communication.Response
{
    public enum Status
    {
        Active = 'A',
        Closed = 'C'
    }
}
