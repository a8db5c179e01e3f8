using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.Resources
{
    /// <summary>
    /// Texts of SlownikiServiceResources.resx (not in the first commit: each text is its key's words).
    /// </summary>
    internal class SlownikiServiceResources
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
                    resourceMan = new ResourceManager("Optima.Common.Logic.Resources.SlownikiServiceResources", typeof(SlownikiServiceResources).Assembly);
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

        internal static string PodmiotGospodarczy
        {
            get { return ResourceManager.GetString("PodmiotGospodarczy", resourceCulture); }
        }

        internal static string OsobaFizyczna
        {
            get { return ResourceManager.GetString("OsobaFizyczna", resourceCulture); }
        }
    }
}
