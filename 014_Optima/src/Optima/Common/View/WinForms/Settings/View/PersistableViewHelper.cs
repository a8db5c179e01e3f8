/*
 * Holds the save and load steps shared by persistable views: global settings are written to or
 * applied from the view context, view settings are passed back to the view itself, and control
 * settings are saved through DefaultFormSettingsManager with the application version. It also
 * finds the view's persisted and global controls lazily. Both lists come from one search and are
 * cached by the caller through ref parameters, so whichever accessor runs first fills both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Settings.View
{
    public class PersistableViewHelper
    {
        private IPersistableView _persistableView;
        private readonly Action<Control> _recursiveControlAction;

        public PersistableViewHelper(IPersistableView persistableView, Action<Control> recursiveControlAction)
        {
            _persistableView = persistableView;
            _recursiveControlAction = recursiveControlAction;
        }

        public void SaveViewSettings(bool DisableSavingControlSettings, IViewSettings viewSettings)
        {
            // When the flag is true, neither window placement nor control settings are saved.
            if (!DisableSavingControlSettings)
            {
                var manager = new DefaultFormSettingsManager(OptimaContext.Instance.Version);
                manager.SaveSettings(_persistableView, viewSettings);
            }
        }

        public IViewSettings SaveSuitableViewSettings(IViewSettings viewSettings, ViewContext context)
        {
            //Global settings - ulož
            foreach (var item in _persistableView.GlobalPersistedControls)
            {
                // Only items that also implement IPersistGlobalSettings write back; the others are
                // only applied at load time.
                if (item is IPersistGlobalSettings)
                    (item as IPersistGlobalSettings).Persist(context.GlobalSettings);
            }


            // When no settings object exists yet, one is created for the view's control and
            // returned so the caller can keep it.
            if (viewSettings == null)
                viewSettings = new ViewSettings(_persistableView.AsControl);

            _persistableView.SaveViewSettings(viewSettings);
            return viewSettings;
        }

        public void LoadSuitableViewSettings(ViewContext context)
        {
            //global settings

            foreach (var item in _persistableView.GlobalPersistedControls)
                item.ApplyGlobalSettings(context.GlobalSettings);

            // Global settings are applied first; view settings are loaded only if the view already
            // has some.
            if (_persistableView.ViewSettings != null)
                _persistableView.LoadViewSettings(_persistableView.ViewSettings);
        }

        public ICollection<IApplyGlobalSettings> GlobalPersistedControls(ref ICollection<IPersistDefaultSettings> storedPersistedControls,
            ref ICollection<IApplyGlobalSettings> storedPersistedGlobalControls)
        {
            // The search runs only while this cache is null, and it overwrites both ref arguments,
            // including an already filled control list.
            if (storedPersistedGlobalControls == null)
            {
                var searcher = new PersistedControlsSearcher(_persistableView, _recursiveControlAction);
                searcher.Search(out storedPersistedControls, out storedPersistedGlobalControls);
            }
            return storedPersistedGlobalControls;
        }

        public ICollection<IPersistDefaultSettings> PersistedControls(ref ICollection<IPersistDefaultSettings> storedPersistedControls,
            ref ICollection<IApplyGlobalSettings> storedPersistedGlobalControls)
        {
            // Same single search as above, keyed on the control cache being null; the global list
            // is replaced as well.
            if (storedPersistedControls == null)
            {
                var searcher = new PersistedControlsSearcher(_persistableView, _recursiveControlAction);
                searcher.Search(out storedPersistedControls, out storedPersistedGlobalControls);
            }
            return storedPersistedControls;
        }
    }
}
