using System.IO;
using Microsoft.Win32;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// The program's keys in the registry: its root under the current user, its sub keys, and the key server's key
	/// (value "Serwer") under the current user and the machine. Keys are opened writable; a missing key gives null.
	/// </summary>
	public class RegistryHelper
	{
		[System.ComponentModel.Localizable(false)]
		private const string ApplicationSubPath = @"Software\CDN\CDN Opt!ma";

		[System.ComponentModel.Localizable(false)]
		private const string KeyServerSubPath = ApplicationSubPath + @"\Serwer kluczy";

		/// <summary>The program's root, relative to HKEY_CURRENT_USER.</summary>
		public string ApplicationRegistrySubPath
		{
			get { return ApplicationSubPath; }
		}

		/// <summary>The program's root as a full name (for Registry.GetValue/SetValue).</summary>
		public string ApplicationRegistryRootPath
		{
			get { return Path.Combine(Registry.CurrentUser.Name, ApplicationSubPath); }
		}

		public RegistryKey ApplicationRegistryRoot
		{
			get { return Registry.CurrentUser.OpenSubKey(ApplicationSubPath, true); }
		}

		public RegistryKey OpenApplicationRegistryRootSubKey(string name)
		{
			return Registry.CurrentUser.OpenSubKey(Path.Combine(ApplicationSubPath, name), true);
		}

		/// <summary>The key server's key, relative to HKEY_CURRENT_USER.</summary>
		public string KeyServerRegistrySubPath
		{
			get { return KeyServerSubPath; }
		}

		public RegistryKey KeyServerRegistryKey
		{
			get { return Registry.CurrentUser.OpenSubKey(KeyServerSubPath, true); }
		}

		/// <summary>The machine-wide key server key (read only).</summary>
		public RegistryKey LocalMachineKeyServerRegistryKey
		{
			get { return Registry.LocalMachine.OpenSubKey(KeyServerSubPath, false); }
		}

		/// <summary>
		/// Modules of the logged company written for a CIV session: value "Moduly" (comma separated) under the
		/// company's key "Firmy\&lt;name&gt;". Null when there is no login, key or value.
		/// </summary>
		public string FirmModules(OptimaAccess optimaAccess)
		{
			string firmName = optimaAccess?.LoginInfo?.Firm?.Name;
			if (string.IsNullOrEmpty(firmName))
				return null;

			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Path.Combine(ApplicationSubPath, "Firmy", firmName)))
			{
				return key?.GetValue("Moduly") as string;
			}
		}
	}
}
