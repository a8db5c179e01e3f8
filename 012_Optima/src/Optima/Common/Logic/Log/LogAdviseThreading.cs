namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// MultiThread is 0, so it is the default(LogAdviseThreading).
    /// </summary>
    public enum LogAdviseThreading
    {
        MultiThread = 0,
        SingleThread = 1,
        // Names the view layer's log, wait and COM progress (013 Log/) use: the action runs on another thread
        // (thread pool, a new thread) or on the thread that shows the window.
        AsynchronousInvoke = MultiThread,
        Pool = MultiThread,
        Threaded = MultiThread,
        NewThread = MultiThread,
        SynchronousInvoke = SingleThread,
        OnShown = SingleThread,
        // 014's BackupSheet (both copies) converts the CIV database under a wait window with an explicit mode, not
        // the wait's default (thread pool): the conversion runs on the calling thread, beside the COM firm object.
        OptimaClient = SingleThread,
        Short = SingleThread
    }
}
