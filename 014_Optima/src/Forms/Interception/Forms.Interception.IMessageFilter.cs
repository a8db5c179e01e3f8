/*
 * Contract that inspects a Windows Forms message and returns a bool; because the message is passed
 * by ref, it may also change it.
 */
namespace Forms.Interception
{
    internal interface IMessageFilter
    {
        bool FilterMessage(ref System.Windows.Forms.Message message);
    }
}
