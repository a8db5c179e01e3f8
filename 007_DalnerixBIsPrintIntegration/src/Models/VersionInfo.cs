/*
 * Holds a current-version path; unlike the other models, its property can be set.
 */
namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class VersionInfo
    {
        public VersionInfo(string currentVersionPath)
        {
            CurrentVersionPath = currentVersionPath;
        }

        public string CurrentVersionPath { get; set; }
    }
}
