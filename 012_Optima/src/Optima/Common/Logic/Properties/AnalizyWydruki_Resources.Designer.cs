using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.Properties
{
    /// <summary>
    /// Texts of AnalizyWydruki_Resources.resx (not in the first commit: each text is its key's words).
    /// </summary>
    internal class AnalizyWydruki_Resources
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
                    resourceMan = new ResourceManager("Optima.Common.Logic.Properties.AnalizyWydruki_Resources", typeof(AnalizyWydruki_Resources).Assembly);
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

        internal static string Jednostka_organizacyjna
        {
            get { return ResourceManager.GetString("Jednostka_organizacyjna", resourceCulture); }
        }

        internal static string nr_klucza
        {
            get { return ResourceManager.GetString("nr_klucza", resourceCulture); }
        }

        internal static string wersja_promocyjna
        {
            get { return ResourceManager.GetString("wersja_promocyjna", resourceCulture); }
        }

        internal static string wersja_DEMO
        {
            get { return ResourceManager.GetString("wersja_DEMO", resourceCulture); }
        }
    }
}
