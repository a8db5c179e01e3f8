/*
 * Lists three KSeF send prompt modes: None, ListQrOnly and Full.
 */
namespace Optima.Common.View
{
    public enum KSeFSendPromptMode
    {
        None,

        ListQrOnly,

        Full
    }
}
