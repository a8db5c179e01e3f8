using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.Resources
{
    /// <summary>
    /// Texts of SamochodyResources.resx (not in the first commit: each text is its key's words).
    /// </summary>
    internal class SamochodyResources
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
                    resourceMan = new ResourceManager("Optima.Common.Logic.Resources.SamochodyResources", typeof(SamochodyResources).Assembly);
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

        internal static string CarTypeAbove900
        {
            get { return ResourceManager.GetString("CarTypeAbove900", resourceCulture); }
        }

        internal static string CarTypeBelow900
        {
            get { return ResourceManager.GetString("CarTypeBelow900", resourceCulture); }
        }

        internal static string CarTypeMotocycle
        {
            get { return ResourceManager.GetString("CarTypeMotocycle", resourceCulture); }
        }

        internal static string CarTypeMotoBike
        {
            get { return ResourceManager.GetString("CarTypeMotoBike", resourceCulture); }
        }
    }
}
