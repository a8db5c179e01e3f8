/*
 * Three-level logging sink that the proxies call only when a logger was supplied.
 */
namespace Dalnerix.BI.sPrint.Integration
{
    public interface ILogger
    {
        void LogInformation(string msg);
        void LogWarning(string msg);
        void LogError(string msg);
    }
}
