/*
 * Keeps AdditionalSettings per ViewId in memory only and stores nothing elsewhere.
 */
using Optima.Common.View.WinForms.Settings.Additional;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.ViewResources
{
	public class AdditionalSettingsRepositoryFake : IAdditionalSettingsRepository
	{
		#region private variables
		readonly IDictionary<ViewId, AdditionalSettings> settings;
		#endregion

		#region IAdditionalSettings Members

		/// <summary>
		/// Overwrites any earlier entry for the same id.
		/// </summary>
		public void Add(ViewId id, AdditionalSettings item)
		{
			settings[id] = item;
		}
		
		/// <summary>
		/// Returns null for ViewId.Empty and for any id that was never added.
		/// </summary>
		public AdditionalSettings Find(ViewId id)
		{
			if (id == ViewId.Empty)
				return null;

			AdditionalSettings additionalSettings;
			if (settings.TryGetValue(id, out additionalSettings))
			{
				return additionalSettings;
			}
			return null;
		}

		public void Clear()
		{
			settings.Clear();
		}

		/// <summary>
		/// Returns an empty string for every view, setting and operator.
		/// </summary>
		public string GetPersistedValue(ViewId viewId, CustomSettingId settingId, int operatorId)
		{
			return string.Empty;
		}
		#endregion

		 public AdditionalSettingsRepositoryFake()
		 {
			 settings = new Dictionary<ViewId, AdditionalSettings>();
		 }
	}
}
