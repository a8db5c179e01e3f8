// EnvironmentInfo: the environment text LoggingHelper writes on a fatal error, and the key owner, key number and
// licensed modules LogMailSender puts into the mail with the logs. Declared nowhere in the first commit; written
// from those two callers. Each key value is empty when it cannot be read (no login, no key): the callers then
// drop its line.
using System;
using System.Linq;
using System.Text;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Log
{
	public static class EnvironmentInfo
	{
		public static string GetEnvironmentInfo(bool withKeyInfo, OptimaContext context)
		{
			StringBuilder info = new StringBuilder();
			info.AppendLine("System: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64 bit)" : string.Empty));
			info.AppendLine("CLR: " + Environment.Version + (Environment.Is64BitProcess ? " (64 bit process)" : string.Empty));
			info.AppendLine("Komputer: " + Environment.MachineName + ", użytkownik: " + Environment.UserName);
			info.AppendLine("Pamięć procesu: " + Environment.WorkingSet / (1024 * 1024) + " MB");
			info.AppendLine("Wersja programu: " + VersionFactory.GetAssemblyFileVersion());
			if (context != null && context.Version != null)
				info.AppendLine("Wersja bazy: " + context.Version);
			if (withKeyInfo)
			{
				info.AppendLine("Kod klienta: " + GetHASPUserName());
				info.AppendLine("Numer instalacji: " + GetHASPKeyNumber());
				info.AppendLine("Pobrane moduły: " + GetLicenseString());
			}
			return info.ToString();
		}

		public static string GetHASPUserName()
		{
			return Read(() => OptimaContext.Instance.OptimaAccess.Application.HASPUserName);
		}

		public static string GetHASPKeyNumber()
		{
			return Read(() => OptimaContext.Instance.OptimaAccess.Application.HASPKeyNumberEx);
		}

		public static string GetLicenseString()
		{
			return Read(() => string.Join(", ", OptimaContext.Instance.LoginData.Modules.Select(m => m.ToString())));
		}

		private static string Read(Func<string> value)
		{
			try
			{
				return value() ?? string.Empty;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
