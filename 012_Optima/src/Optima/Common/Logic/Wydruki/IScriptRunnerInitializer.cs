/*
 * Paired initialize and finalize calls, each taking a CDNBase IScriptRunner.
 */
using CDNBase;

namespace Optima.Common.Logic.Wydruki
{
    public interface IScriptRunnerInitializer
    {
        void InitializeScriptRunner(IScriptRunner scriptRunner);
        void FinalizeScriptRunner(IScriptRunner scriptRunner);
    }
}
