/*
 * Settings collection keyed by GlobalSettingId values, adding nothing to its generic base class.
 */
using Optima.Common.View;

namespace Optima.Common.View.WinForms.Settings.Global
{
    public class GlobalViewSettingsCollection : ViewSettingsCollectionEnumKeyBase<GlobalSettingId>
    {
        public GlobalViewSettingsCollection() : base()
        {
        }
    }

}
