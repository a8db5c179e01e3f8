/*
 * Holds the flags and parent handle that each mail operation's parameters share.
 */
namespace Optima.Common.Logic.Mail.MapiParameters
{
    public class ParameterBase
    {
        public ParameterBase()
        {
        }

        public int Flags { get; set; }
        public long ParentHandle { get; set; }
    }
}
