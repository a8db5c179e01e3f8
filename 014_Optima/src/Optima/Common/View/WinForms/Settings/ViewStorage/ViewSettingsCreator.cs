/*
 * Factory that gives the storage loader a fresh ViewSettings for each view read from file, with no
 * placement recorded and empty dictionaries.
 */
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Settings.ViewStorage
{
    public class ViewSettingsCreator : IViewSettingsCreator
    {
        #region IViewSettingsCreator Members

        public IViewSettingsPersistedCollections CreateIViewSettings()
        {
            return new ViewSettings();
        }

        #endregion
    }
}
