using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.ViewResources
{
    /// <summary>
    /// Teksty kopii zapasowych iBard24 (OpIBard24BackupResources.resx).
    /// </summary>
    internal class OpIBard24BackupResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Optima.Common.Logic.ViewResources.OpIBard24BackupResources", typeof(OpIBard24BackupResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ConfigDbName
        {
            get { return ResourceManager.GetString("ConfigDbName", resourceCulture); }
        }

        internal static string LastRunStatusError
        {
            get { return ResourceManager.GetString("LastRunStatusError", resourceCulture); }
        }

        internal static string LastRunStatusSuccess
        {
            get { return ResourceManager.GetString("LastRunStatusSuccess", resourceCulture); }
        }

        internal static string LastRunStatusWarning
        {
            get { return ResourceManager.GetString("LastRunStatusWarning", resourceCulture); }
        }

        internal static string TaskStatusActive
        {
            get { return ResourceManager.GetString("TaskStatusActive", resourceCulture); }
        }

        internal static string TaskStatusError
        {
            get { return ResourceManager.GetString("TaskStatusError", resourceCulture); }
        }

        internal static string TaskStatusInactive
        {
            get { return ResourceManager.GetString("TaskStatusInactive", resourceCulture); }
        }
    }
}
