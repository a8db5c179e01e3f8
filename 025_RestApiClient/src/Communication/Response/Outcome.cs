/*
 * Result kinds backed by char codes, so Success is 'S', numerically 83.
 */
namespace RestApiClient.Communication.Response
{
    public enum Outcome
    {
        None = 'N',
        Success = 'S',
        Warning = 'W',
        Error = 'E'
    }
}
