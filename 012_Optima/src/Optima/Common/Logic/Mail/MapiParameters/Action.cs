/*
 * MAPI parameter action; implicit values make Send 0 and Read 1.
 */
namespace Optima.Common.Logic.Mail.MapiParameters
{
    public enum Action
    {
        Send,
        Read
    }
}
