using CDNKONFIGLib;
using Microsoft.Win32;

using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    /// <summary>
    /// Klasa służąca do wczytywania informacji o skórce i ustawieniach okna, np Maximized.
    /// </summary>
    public class SkinAndPositionLoader
    {
        private static readonly RegistryHelper registryHelper = new RegistryHelper();
        private readonly IOptimaAccess optimaAccess;

        /// <summary>
        /// Tworzy nowy obiekt klasy <see cref="SkinAndPositionLoader"/>.
        /// </summary>
        /// <param name="optimaAccess">
        /// Obiekt klasy <see cref="IOptimaAccess"/>
        /// </param>
        public SkinAndPositionLoader(IOptimaAccess optimaAccess)
        {
            this.optimaAccess = optimaAccess;
        }

        /// <summary>
        /// Wczytuje ustawienia skórki i pozycji okna dla trybu 
        /// klasycznego lub NI.
        /// </summary>
        /// <param name="skin">Skórka.</param>
        /// <param name="position">Pozycja okna NI.</param>
        public void Load(out string skin, out string position)
        {
            string skinConfig = string.Empty;
            string positionConfig = string.Empty;
            // When CIV is set, both values come from the COM configuration object; otherwise they
            // come from the application's "Main" registry key.
            if (this.optimaAccess.CIV)
            {
                var konfigObject = new SimpleKonfigClass();
                ComHelper.Try(() => skinConfig = konfigObject.get_Value("Skin"));

                ComHelper.Try(() => positionConfig = konfigObject.get_Value("PositionNI"));
            }
            else
            {
                RegistryKey openApplicationRegistryRootSubKey
                    = registryHelper.OpenApplicationRegistryRootSubKey("Main");
                // If the "Main" key does not exist, both outputs stay empty strings.
                if (openApplicationRegistryRootSubKey != null)
                {
                    object objValue = openApplicationRegistryRootSubKey.GetValue("Skin");
                    // A missing registry value becomes an empty string, so the registry branch
                    // never returns null.
                    skinConfig = objValue == null ? string.Empty : objValue.ToString();

                    objValue = openApplicationRegistryRootSubKey.GetValue("PositionNI");
                    positionConfig = objValue == null ? string.Empty : objValue.ToString();

                    // The key is closed only after both values have been read from it.
                    openApplicationRegistryRootSubKey.Close();
                }
            }

            skin = skinConfig;
            position = positionConfig;
        }
    }
}
