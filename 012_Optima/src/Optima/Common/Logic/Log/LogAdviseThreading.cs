namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// MultiThread is 0, so it is the default(LogAdviseThreading).
    /// </summary>
    public enum LogAdviseThreading
    {
        MultiThread = 0,
        SingleThread = 1
    }
}
