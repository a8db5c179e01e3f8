// The iKsiegowosc24 texts the 013 iKsg24 presenters and sync read (Optima.Common.View.Properties.iKsiegowosc24Resources,
// declared nowhere in the first commit; built like the other resource classes of this part, texts in iKsiegowosc24Resources.resx).
namespace Optima.Common.View.Properties
{
    /// <summary>
    /// Static-only accessor: every property looks its key up in the resource set whose name matches
    /// this class's full name, inside this class's own assembly.
    /// </summary>
    internal class iKsiegowosc24Resources
    {
        /// <summary>
        /// Created on the first ResourceManager read and reused by every property afterwards; the
        /// null check takes no lock, so two threads reading at once may each build one, and the
        /// last assignment stays.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Common.View.Properties.iKsiegowosc24Resources", typeof(iKsiegowosc24Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Null until set, and ResourceManager then uses the current thread's CurrentUICulture;
        /// setting it changes the language of every property of this class at once.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property fetches its text again on every read, through ResourceManager and the
        /// current Culture; GetString returns null when the key is not in the resources.
        /// </summary>
        internal static string ClientSyncFailed => ResourceManager.GetString("ClientSyncFailed", Culture);

        internal static string ConnectingToDalnerixServer => ResourceManager.GetString("ConnectingToDalnerixServer", Culture);

        internal static string OperatorSyncFailed => ResourceManager.GetString("OperatorSyncFailed", Culture);

        internal static string Programy_DalnerixERPOptima => ResourceManager.GetString("Programy_DalnerixERPOptima", Culture);

        internal static string Programy_MojeBR_lub_DalnerixERPXT => ResourceManager.GetString("Programy_MojeBR_lub_DalnerixERPXT", Culture);

        internal static string StatusWymiany_Aktywna => ResourceManager.GetString("StatusWymiany_Aktywna", Culture);

        internal static string StatusWymiany_Nieaktywna => ResourceManager.GetString("StatusWymiany_Nieaktywna", Culture);

        internal static string StatusZamowienia_Niezrealizowane => ResourceManager.GetString("StatusZamowienia_Niezrealizowane", Culture);

        internal static string StatusZamowienia_Zrealizowane => ResourceManager.GetString("StatusZamowienia_Zrealizowane", Culture);
    }
}
