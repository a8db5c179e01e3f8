/*
 * Plain holder of an error message and its stack trace text.
 */
namespace TorvoVel.Workflow.Implementation.Process
{
    public class ProcessError: TorvoVel.Workflow.Process.IProcessError
    {
        public string ErrorMessage { get; set; }
        public string ErrorStackTrace { get; set; }
    }
}
