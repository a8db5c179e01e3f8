/*
 * Progress log for a JPK process, with stop and success flags.
 */
namespace Optima.Common.Logic.JPK
{
    public interface IJpkProcessLog
    {
        bool StopRequested { get; set; }
        bool IsSuccess { get; set; }
        void Append(int InfoType, string Info);
    }
}
