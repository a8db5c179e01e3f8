/*
 * Describes the server-mode setting for list controls that implement IServerModeListControl,
 * excluding OpSublistGrid. The default value is the string "2", built from 0x02 in the
 * constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Customization;

namespace Optima.Common.View.WinForms.Settings.Additional
{
	public class ServerModeSettings : ICustomizationSettings, IApplicable
	{
		#region private variables
		private Dictionary<string, string> settings;
		private string defaultValue;
		#endregion

		#region Constructor
		public ServerModeSettings()
  	    {
			settings = new Dictionary<string, string>();
			defaultValue = 0x02.ToString();
  	    }
		#endregion

		#region public properties
		public Dictionary<string, string> Settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
			}
		}
		#endregion

		#region ICustomizationSettings Members

		public string DefaultValue
		{
			get { return defaultValue; }
		}

		public CustomSettingId SettingId
		{
			get { return CustomSettingId.ServerMode; }
		}

		/// <summary>
		/// Sublist grids are excluded even when they implement the server-mode interface, so they
		/// never get an entry.
		/// </summary>
		public bool CanEdit(Control ctr)
		{
			return ctr is IServerModeListControl && !(ctr is OpSublistGrid);             
		}

		public bool Global
		{
			get { return false; }
		}
		#endregion

		#region IApplicable Members
		public void Apply(ICustomizableView customizableView)
		{
		}

		public void ApplySingle(Control control)
		{
		}

		public void RegisterDefaultValueIfCanEdit(Control control, ICustomizableView customizableView)
		{
		}                             

		#endregion
		#region public function - PropertyGrid
		/// <summary>
		/// Maps a boolean to its stored form: true gives "0" and false gives "1", and neither
		/// equals the default "2".
		/// </summary>
		public string GetValueFromServerMode(bool serverMode)
		{
			if (serverMode)
				return 0.ToString();
			else
				return 1.ToString();
		}
		#endregion
	}
}
