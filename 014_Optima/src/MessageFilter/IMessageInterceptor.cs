/*
 * Declares ProcessMessage, which takes a WinForms Message by reference and returns a boolean.
 */
using System.Windows.Forms;

namespace MessageFilter
{
    internal interface IMessageInterceptor
    {
        bool ProcessMessage(ref Message m);
    }
}
