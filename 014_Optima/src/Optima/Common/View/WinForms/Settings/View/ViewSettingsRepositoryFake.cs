/*
 * Keeps view settings in an in-memory dictionary keyed by view id and ignores operator ids
 * throughout. Add stores or replaces an entry and Find looks one up, while the save methods, the
 * per-view clear and GetPersistedValue do nothing or return empty, so nothing leaves memory.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Settings.ViewStorage;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Settings.View
{
	public class ViewSettingsRepositoryFake : IViewSettingsRepository
	{
		#region Vars
		IDictionary<ViewId, IViewSettings> viewSettingsCache;
        #endregion

        public ViewSettingsRepositoryFake()
        {
            viewSettingsCache = new Dictionary<ViewId, IViewSettings>();
        }

        #region IViewSettingsRepository implementation

        public void Add(ViewId id, IViewSettings fs)
        {
            viewSettingsCache[id] = fs;
        }

        public IViewSettings Find(ViewId id, int? operatorId)
        {
       		// Unknown returns null even when settings were added under that id.
       		if(id == ViewId.Unknown) return null;

            IViewSettings viewSettings;
            if (viewSettingsCache.TryGetValue(id, out viewSettings))
            {
                return viewSettings;
            }
            return null;
        }

        public void Save(ViewId id, int? operatorId)
        {
        }

        public void SaveAll(int? operatorId)
        {
        }

        public void ClearControlSettingsByOperator(int? operatorId)
        {
            // Every cached value must implement ISettingsResetable or this cast throws; the
            // entries stay cached with their control settings cleared, unlike Clear, which removes
            // the entries.
            foreach (var item in viewSettingsCache)
            {
                ((ISettingsResetable)item.Value).ClearAllControlSettings();
            }
        }

        public void Clear()
        {
            viewSettingsCache.Clear();
        }

        public void ClearControlSettingsByOperator(int? getLoggedOperatorId, ViewId viewId)
        {
        }

        public void ClearControlSettingsByOperatorWithoutConsideringCache(int? operatorId)
        {
            // Behaves the same as the overload above, since the fake has no separate cache to
            // bypass.
            this.ClearControlSettingsByOperator(operatorId);
        }
        #endregion

        public string GetPersistedValue(int operatorId, ViewId viewId, string name, bool isControlValue)
        {
            // Always returns an empty string, whatever was added.
            return String.Empty;
        }
    }
}
